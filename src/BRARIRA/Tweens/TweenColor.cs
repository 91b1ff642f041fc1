/*
 * Tweens a UI Graphic's color from Original to End over Duration with DOTween, while TweenBase
 * applies ease, delay, looping and completion. The Graphic is looked up once, in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween the object's color.
/// </summary>

namespace BRARIRA.Tweens
{
    public class TweenColor : TweenBase
    {
        /// <summary>
        /// Tween the value.
        /// </summary>
        public Color Original = Color.white;
        public Color End = Color.white;

        Graphic _graphic;

        void Awake()
        {
            _graphic = GetComponent<Graphic>();
        }

        public override void ResetTween()
        {
            if (_graphic != null)
            {
                _graphic.color = Original;
            }
        }

        public override Tweener Play()
        {
            // The tween is built before base.Play so the shared settings attach to it.
            _tweener = _graphic.DOColor(End, Duration);
            return base.Play();
        }
    }
}
