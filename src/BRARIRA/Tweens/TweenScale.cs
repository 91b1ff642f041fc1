/*
 * Scales the transform from Original, zero by default, to End, one by default, over Duration, with
 * TweenBase supplying ease, delay, looping and completion.
 */
using UnityEngine;
using DG.Tweening;

namespace BRARIRA.Tweens
{
    public class TweenScale : TweenBase
    {
        public Vector3 Original = Vector3.zero;
        public Vector3 End = Vector3.one;

        public override void ResetTween()
        {
            transform.localScale = Original;
        }

        public override Tweener Play()
        {
            _tweener = transform.DOScale(End, Duration);
            return base.Play();
        }
    }
}
