/*
 * Moves the transform's local position from Original to End over Duration. ResetTween snaps back
 * to Original, and Play builds the DOLocalMove tween before TweenBase applies its settings.
 */
using UnityEngine;
using DG.Tweening;
namespace BRARIRA.Tweens
{
    /// <summary>
    /// Tween the object's position.
    /// </summary>
    public class TweenPosition : TweenBase
    {
        /// <summary>
        /// Tween the value.
        /// </summary>
        public Vector3 Original = Vector3.zero;
        public Vector3 End = Vector3.zero;

        public override void ResetTween()
        {
            transform.localPosition = Original;
        }

        public override Tweener Play()
        {
            _tweener = transform.DOLocalMove(End, Duration);
            return base.Play();
        }
    }
}
