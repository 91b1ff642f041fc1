/*
 * Implements a selectable UI button with a fading pressed overlay, a click event and a separate
 * selected state. The pointer handlers share two flags, _pointerDown and _pointerEnter. The
 * pressed image fades in only while both are true. It fades out when the pointer leaves during a
 * press, or when the press is released over the button, and a release over the button that is not
 * a drag calls OnClicked. Select(bool) fades the selected image and tweens the label's color and
 * scale, restoring label values cached on its first call. Every fade runs for mFade seconds
 * through DOTween.
 */
using System.ComponentModel.Design;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Assets.Scripts.UI
{
    public class UISelectableButton : Selectable
    {

        public float mFade = 0.2f;
        public bool mIsSelected;
        public Image mPressed;
        public Image mSelected;
        public Text mText;

        public Color mTextSelectedColor = Color.white;
        public Vector3 mTextSelectedScale = Vector3.one;

        public UnityEvent onButtonClicked;

        /// <summary>
        /// Set on press and cleared on every release, so the pressed image and the click need a
        /// press that began on this button.
        /// </summary>
        private bool _pointerDown;
        private bool _pointerEnter;
        private bool _isChange;
        /// <summary>
        /// The label's color and scale before the first Select call; _isChange records that they
        /// have been captured.
        /// </summary>
        private Color _color;
        private Vector3 _scale;


        private void FadePressedIn()
        {
            if (mPressed != null)
            {
                // Re-activated first because a finished fade-out deactivates the object.
                mPressed.gameObject.SetActive(true);
                // Killing the running tween keeps a pending fade-out from completing and hiding
                // the image after this fade-in has started.
                mPressed.DOKill();
                mPressed.DOFade(1, mFade);
            }
            if (mSelected != null && mIsSelected)
            {
                mSelected.gameObject.SetActive(true);
                mSelected.DOKill();
                mSelected.DOFade(1, mFade);
            }
        }

        private void FadePressedOut()
        {
            if (mPressed != null)
            {
                mPressed.DOKill();
                mPressed.DOFade(0, mFade).OnComplete(() =>
                {
                    mPressed.gameObject.SetActive(false);
                });
            }
            // The selected image is faded back to full rather than out, so a selected button stays
            // highlighted once the press ends.
            if (mSelected != null && mIsSelected)
            {
                mSelected.gameObject.SetActive(true);
                mSelected.DOKill();
                mSelected.DOFade(1, mFade);
            }
        }

        protected virtual void OnClicked()
        {
            onButtonClicked.Invoke();
        }

        protected override void OnDestroy()
        {
            if (mPressed != null)
            mPressed.DOKill();
            if (mSelected != null && mIsSelected)
            mSelected.DOKill();
            base.OnDestroy();
        }


        public override void OnPointerDown(PointerEventData eventData)
        {
            _pointerDown = true;
            if (_pointerEnter)
            {
                FadePressedIn();
            }
            base.OnPointerDown(eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            _pointerEnter = true;
            if (_pointerDown)
            {
                FadePressedIn();
            }
            base.OnPointerEnter(eventData);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            // Cleared before the fade so a later release outside neither fades again nor clicks.
            _pointerEnter = false;
            if (_pointerDown)
            {
                FadePressedOut();
            }
            base.OnPointerExit(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (_pointerEnter)
            {
                FadePressedOut();
                // Example: press inside, drag out and back in, then release; down and enter are
                // both true, so the click fires unless the event system marked the gesture as a
                // drag.
                if (_pointerDown && !eventData.dragging)
                {
                    OnClicked();
                }
            }
            // Cleared whether or not the release was over the button, so the next press starts
            // fresh.
            _pointerDown = false;
            base.OnPointerUp(eventData);
        }


       

        public virtual void Select(bool isSelect)
        {
            mIsSelected = isSelect;
            if (mSelected != null)
            {
                if (isSelect)
                {
                    mSelected.gameObject.SetActive(true);
                    mSelected.DOKill();
                    mSelected.DOFade(1, mFade);
                }
                else
                {
                    mSelected.DOKill();
                    mSelected.DOFade(0, mFade).OnComplete(() =>
                    {
                        mSelected.gameObject.SetActive(false);
                    });
                }
            }
            if (mText != null)
            {
                // Only the first call stores the originals, so later calls do not capture a label
                // that is mid-tween or already selected.
                if (!_isChange)
                {
                    _color = mText.color;
                    _scale = mText.rectTransform.localScale;
                    _isChange = true;
                }

                // For example, a white label at scale 1 is stored once; Select(true) tweens it to
                // mTextSelectedColor and mTextSelectedScale, and Select(false) tweens it back to
                // white and 1.
                if (isSelect)
                {
                    mText.DOColor(mTextSelectedColor, mFade);
                    mText.rectTransform.DOScale(mTextSelectedScale, mFade);
                }
                else
                {
                    mText.DOColor(_color, mFade);
                    mText.rectTransform.DOScale(_scale, mFade);
                }
            }
        }
    }

}
