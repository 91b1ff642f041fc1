using UnityEngine;
using System.Security.Cryptography;
using DG.Tweening;

namespace BRARIRA.Tweens
{
    /// <summary>
    /// Base tween component: subclasses create _tweener in Play and call base.Play, which applies
    /// ease, delay, loop and completion settings.
    /// </summary>
    public class TweenBase : MonoBehaviour
    {
        public EPlayWhen TweenWhen = EPlayWhen.Manual;

        public System.Action OnCompleted;

        public Ease EaseType = Ease.Linear;//动画过渡属性

        public float Delay;//动画延迟

        public float Duration = 1f;//动画持续时间

        public bool IsLoop;

        public LoopType LoopType = LoopType.Yoyo;

        protected Tweener _tweener;

        public Tweener Tweener
        {
            get { return _tweener; }
        }

        void OnEnable()
        {
            // OnEnable mode replays from the start value on every enable, and stops and resets on
            // disable.
            if (TweenWhen == EPlayWhen.OnEnable)
                ResetToPlay();
        }

        void OnDisable()
        {
            if (TweenWhen == EPlayWhen.OnEnable)
            {
                Stop();
                ResetTween();
            }
        }

        // Use this for initialization
        void Start()
        {
            if (TweenWhen == EPlayWhen.OnStart)
                ResetToPlay();
        }

        public virtual void ResetToPlay()
        {
            // The running tween stops and reset comes first, so each play starts from Original with
            // only its own tween running.
            Stop();
            ResetTween();
            Play();
        }

        public virtual void ResetTween()
        {
        }

        public virtual Tweener Play()
        {
            ControlPlay();
            return _tweener;
        }

        protected virtual void ControlPlay()
        {
            // The settings are applied to the tween the subclass has just created.
            if (_tweener != null)
            {
                _tweener.SetEase(EaseType);
                if (Delay > 0)
                {
                    _tweener.SetDelay(Delay);
                }
                if (IsLoop)
                {
                    // A loop count of -1 makes the tween loop forever, so OnComplete never fires
                    // when IsLoop is set.
                    _tweener.SetLoops(-1, LoopType);
                }
                if (OnCompleted != null)
                {
                    _tweener.OnComplete(() =>
                    {
                        OnCompleted();
                    });
                }
            }
        }

        public virtual void Stop()
        {
            // Kill(false) stops the tween without jumping to its end value.
            if (_tweener != null)
                _tweener.Kill(false);
        }
    }
}
