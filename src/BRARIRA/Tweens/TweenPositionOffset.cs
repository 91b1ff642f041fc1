/*
 * Slides a RectTransform's anchored position from where it sits at Awake by Offset. Awake captures
 * Original and derives End from it, so Offset changes made after Awake do not move End.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// Tween the object's position.
/// </summary>
namespace BRARIRA.Tweens
{
    [RequireComponent(typeof(RectTransform))]
    public class TweenPositionOffset : TweenBase
    {
        /// <summary>
        /// Tween the value.
        /// </summary>
        private RectTransform _rect; // cache
        [HideInInspector]
        public Vector3 Original = Vector3.zero;
        [HideInInspector]
        public Vector3 End = Vector3.zero;
        public Vector3 Offset = Vector3.zero;

        void Awake()
        {
            _rect = transform.GetComponent<RectTransform>();
            Original = _rect.anchoredPosition3D;
            // Example: a start of (10,0,0) with Offset (0,50,0) gives End (10,50,0).
            End = Original + Offset;
        }

        public override void ResetTween()
        {
            // Resets the anchored position that Play drives.
            _rect.anchoredPosition3D = Original;
        }

        public override Tweener Play()
        {
            var progress = Original;
            // The tween drives a local copy through its getter and setter and writes each step to
            // anchoredPosition3D, so every play starts from Original, not from the current
            // position.
            _tweener = DOTween.To(() => { return progress; }, (v) =>
            {
                progress = v;
                _rect.anchoredPosition3D = progress;
            }, End, Duration);
            return base.Play();
        }
    }
}
