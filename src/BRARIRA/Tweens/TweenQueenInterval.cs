/*
 * Holds a sequence of tweens with Intervals between their starts. Awake disables the component
 * unless there is at least one tween and exactly one fewer interval than tweens, and it sets every
 * tween to Manual. AutoPlay gates playing on enable or on start.
 */
using UnityEngine;

namespace BRARIRA.Tweens
{
    [System.Obsolete("已经不用了，请等待下一版开发")]
    public class TweenQueenInterval : MonoBehaviour
    {
        public float Delay;

        public EPlayWhen TweenType;

        public TweenBase[] Tweens;

        public float[] Intervals;
        public bool AutoPlay = true;

        // Use this for initialization
        void Awake()
        {
            // Example: three tweens need two intervals; one or three intervals disables the
            // component.
            if (Tweens == null || Tweens.Length <= 0 || Intervals == null || Intervals.Length != Tweens.Length - 1)
            {
                enabled = false;
            }

            for (int i = 0; i < Tweens.Length; i++)
            {
                Tweens[i].TweenWhen = EPlayWhen.Manual;
            }

        }

        void OnEnable()
        {
            if (!AutoPlay) return;
            if (TweenType == EPlayWhen.OnEnable)
                PlayDelay();
        }

        void Start()
        {
            if (!AutoPlay) return;
            if (TweenType == EPlayWhen.OnStart)
                PlayDelay();
        }

        void OnDisable()
        {
            if (TweenType == EPlayWhen.OnEnable)
            {
                for (int i = 0; i < Tweens.Length - 1; i++)
                {
                }
            }
        }

        public void Play()
        {
            // The first tween starts at once.
            Tweens[0].Play();
            for (int i = 0; i < Tweens.Length - 1; i++)
            {
                float interval = 0;
                for (int j = 0; j <= i; j++)
                {
                    interval += Intervals[j];
                }
            }
        }

        public void PlayDelay()
        {
            // With Delay zero or less, the sequence plays right away.
            if (Delay <= 0)
            {
                Play();
            }
        }
    }
}
