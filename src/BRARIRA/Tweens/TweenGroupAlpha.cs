/*
 * Tweens a CanvasGroup's alpha from Original to End over Duration. RequireComponent keeps the
 * group present for the Awake lookup, and TweenBase then applies ease, delay, looping and
 * completion.
 */
using UnityEngine;
using System.Security.Cryptography;
using DG.Tweening;

namespace BRARIRA.Tweens
{
    [RequireComponent(typeof(CanvasGroup))]
    public class TweenGroupAlpha : TweenBase
    {
        public float Original = 0;
        public float End = 1;

        CanvasGroup _group;

        void Awake()
        {
            _group = GetComponent<CanvasGroup>();
        }

        public override void ResetTween()
        {
            if (_group != null)
            {
                _group.alpha = Original;
            }
        }

        public override Tweener Play()
        {
            _tweener = _group.DOFade(End, Duration);
            return base.Play();
        }
    }
}
