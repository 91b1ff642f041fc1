/*
 * A two-state switch built on UISelectableButton. A click, or a horizontal drag that covers half
 * the slide distance, flips mIsOn, and Slide then cross-fades mOn and mOff and moves mSlider
 * between mSlideFrom and mSlideTo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Assets.Scripts.UI;

public class UIToggleButton : UISelectableButton
{
    public float mSlideDuration = 0.2f;

    private bool _down;
    private bool _clicked;
    private int _pixelDrag = 0;
    private Vector2 _position;

    public bool mIsOn = false;
    public CanvasGroup mOff;
    public CanvasGroup mOn;

    public float mSlideFrom;
    public RectTransform mSlider;

    public float mSlideTo;

    Vector2 GetPointerPosition()
    {
        if (Application.platform != RuntimePlatform.Android
            && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return Input.mousePosition;
        }
        if (Input.touchCount > 0)
        {
            return Input.touches[0].position;
        }
        return Vector2.zero;
    }

    protected override void OnClicked()
    {
        // _clicked is set by the first flip of a press and cleared only in OnPointerDown, so once
        // a drag has flipped the switch, a click arriving on release is ignored.
        if (_clicked)
        {
            return;
        }
        _clicked = true;
        mIsOn = !mIsOn;
        Slide(mIsOn);
        base.OnClicked();
    }

    protected override void OnEnable()
    {
        // isEnable makes Toggle run Slide even when the state is unchanged, and isComplete snaps
        // the tweens, so a re-enabled switch shows its state at once.
        Toggle(mIsOn, true, true);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        _clicked = false;
        if (mSlider != null)
        {
            _down = true;
            _position = GetPointerPosition();
            // The threshold is saved here because Update raises it; OnPointerUp puts it back.
            _pixelDrag = EventSystem.current.pixelDragThreshold;
        }
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (mSlider != null)
        {
            _down = false;
            EventSystem.current.pixelDragThreshold = _pixelDrag;
        }
        base.OnPointerUp(eventData);
    }

    void Slide(bool slide)
    {
        if (mOn == null || mOff == null)
        {
            return;
        }
        if (slide)
        {
            mOn.gameObject.SetActive(true);
            // Killing pending fades first stops an earlier fade-out's OnComplete from deactivating
            // a group that is being shown again.
            mOn.DOKill();
            mOn.DOFade(1, mSlideDuration);
            mOff.DOKill();
            mOff.DOFade(0, mSlideDuration).OnComplete(delegate ()
            {
                mOff.gameObject.SetActive(false);
            });
            if (mSlider != null)
            {
                mSlider.DOAnchorPosX(mSlideTo, mSlideDuration);
            }
        }
        else
        {
            mOff.gameObject.SetActive(true);
            mOff.DOKill();
            mOff.DOFade(1, mSlideDuration);
            mOn.DOKill();
            mOn.DOFade(0, mSlideDuration).OnComplete(delegate ()
            {
                mOn.gameObject.SetActive(false);
            });
            if (mSlider != null)
            {
                mSlider.DOAnchorPosX(mSlideFrom, mSlideDuration);
            }
        }
    }

    public void Toggle(bool isOn, bool isComplete = true, bool isEnable = false)
    {
        if (mIsOn != isOn || isEnable)
        {
            mIsOn = isOn;
            Slide(mIsOn);
            if (isComplete)
            {
                // DOComplete(true) jumps to the tween end and runs callbacks, so the hidden group
                // is deactivated immediately.
                mOn.DOComplete(true);
                mOff.DOComplete(true);
                if (mSlider != null)
                {
                    mSlider.DOComplete(true);
                }
            }
        }
    }

    private void Update()
    {
        if (_down)
        {
            // An int.MaxValue threshold stops the EventSystem from starting a drag while the
            // switch is held, and it stays raised until pointer up.
            EventSystem.current.pixelDragThreshold = int.MaxValue;

            var delta = GetPointerPosition() - _position;
            // With mSlideFrom -20 and mSlideTo 20, half_value is 20. An off switch flips once the
            // pointer is more than 20 right of its press point; an on switch flips once it is more
            // than 20 left.
            var half_value = 0.5f * (mSlideTo - mSlideFrom);
            if ((!mIsOn && delta.x > half_value) || (mIsOn && delta.x < -half_value))
            {
                OnClicked();
                _down = false;
            }
        }
    }

    public bool IsOn
    {
        get
        {
            return mIsOn;
        }
    }
}
