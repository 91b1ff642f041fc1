/*
 * Starts a set of tweens together, each with its own start delay taken from the matching Delays
 * entry. Awake sets every listed tween to Manual so that only this component plays them. Play runs
 * on enable or on start, as TweenType picks, unless AutoPlay is off.
 */
using UnityEngine;
namespace BRARIRA.Tweens
{
    [System.Obsolete("已经不用了，请等待下一版开发")]
    public class TweenQueenDelayTimer : MonoBehaviour
    {
        public EPlayWhen TweenType;
        public float[] Delays;
        public TweenBase[] Tweens;
        public bool AutoPlay = true;
        // Use this for initialization
        void Awake()
        {
            if (Tweens == null || Tweens.Length <= 0 || Delays == null || Delays.Length <= 0)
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
                Play();
        }

        void Start()
        {
            if (!AutoPlay) return;
            if (TweenType == EPlayWhen.OnStart)
                Play();
        }

        void OnDisable()
        {
            if (TweenType == EPlayWhen.OnEnable)
            {
            }
        }

        public void Play()
        {
            for (int i = 0; i < Tweens.Length; i++)
            {
                // A tween past the end of Delays keeps its own delay.
                if (i < Delays.Length)
                    Tweens[i].Delay = Delays[i];
                // Delay is set before Play because ControlPlay reads it when it applies SetDelay.
                Tweens[i].Play();
            }
        }
    }
}
