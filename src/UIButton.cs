/*
 * Extends Button with a click sound, an optional click cooldown, hover and press callbacks, and a
 * greyed-out state. Awake wraps the child Text components in UIText, registers PlaySound on
 * onClick, and adds CDControl when a cooldown is set. The CDTimer setter adds or removes CDControl
 * as the value crosses zero. CDControl blocks raycasts on the button image and schedules
 * EnableBtnClick after CDTimer seconds. SetBtnState greys the child images and the wrapped labels
 * and can block clicks.
 */
using Assets.Common;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class UIButton : Button {
    private string _btnSound;
    private bool _hasAddListener;
    public Action<bool> onHover;
    public Action<bool> onPress;
    private float _cdTimer;
    private bool _hasText;
    private UIText[] _btnTexts;
    public float CDTimer {
        get { return _cdTimer; }
        set {
            // The listener changes only when the value crosses zero: going from 0 to 2 adds it,
            // from 2 to 3 changes nothing, and from 3 to 0 removes it.
            if (_cdTimer > 0 && value <= 0) {
                onClick.RemoveListener(CDControl);
            }else if (_cdTimer <= 0 && value > 0) {
                onClick.AddListener(CDControl);
            }
            _cdTimer = value;
        }
    }

    /// <summary>
    /// Left empty so a submit from keyboard or controller navigation does not click the button.
    /// </summary>
    public override void OnSubmit(BaseEventData eventData) {
    }
    
    protected override void Awake() {
        base.Awake();
        // Wrapping the labels here makes their current colors the ungreyed colors that SetBtnState
        // restores.
        GetText();
        AddSoundListener();
        if (CDTimer > 0) {
            onClick.AddListener(CDControl);
        }
    }

    public void SetBtnNeedSound(bool needSound) {
        if (needSound) {
            AddSoundListener();
        }else {
            RemoveSoundListener();
        }
    }

    public void SetBtnSound(string sound, bool needSound = true) {
        // An empty sound keeps the previous one but still applies needSound.
        if (!string.IsNullOrEmpty(sound)) {
            _btnSound = sound;
        }
        SetBtnNeedSound(needSound);
    }
    
    private void PlaySound() {
        // Falls back to GlobalConst.SOUND_BTN_CLICK and stores it, so later clicks reuse it; the
        // second check covers an empty constant.
        if (string.IsNullOrEmpty(_btnSound)) {
            _btnSound = GlobalConst.SOUND_BTN_CLICK;
        }
        if (string.IsNullOrEmpty(_btnSound)) return;
        MonoSingleton<SoundManager>.Instance.PlayerSound(_btnSound);
    }

    private void AddSoundListener() {
        // The flag keeps PlaySound from being registered twice, which would play the sound twice
        // per click.
        if (!_hasAddListener) {
            onClick.AddListener(PlaySound);
        }
        _hasAddListener = true;
    }

    private void RemoveSoundListener() {
        if (_hasAddListener) {
            onClick.RemoveListener(PlaySound);
        }
        _hasAddListener = false;
    }

    private void CDControl() {
        // Turning off raycasts on the button's own image stops pointer clicks until EnableBtnClick
        // turns them back on.
        this.image.raycastTarget = false;
        Scheduler.Instance.RemoveTimer(EnableBtnClick);
        Scheduler.Instance.AddTimer(CDTimer, false, EnableBtnClick);
    }

    private void EnableBtnClick() {
        this.image.raycastTarget = true;
    }

    public override void OnPointerEnter(PointerEventData eventData) {
        base.OnPointerEnter(eventData);
        if (onHover != null) {
            onHover(true);
        }
    }

    public override void OnPointerExit(PointerEventData eventData) {
        base.OnPointerExit(eventData);
        if (onHover != null) {
            onHover(false);
        }
    }
    
    public override void OnPointerDown(PointerEventData eventData) {
        base.OnPointerDown(eventData);
        if (onPress != null) {
            onPress(true);
        }
    }
    
    public override void OnPointerUp(PointerEventData eventData) {
        base.OnPointerUp(eventData);
        if (onPress != null) {
            onPress(false);
        }
    }

    protected override void OnDestroy() {
        RemoveSoundListener();
        if (CDTimer > 0) {
            onClick.RemoveListener(CDControl);
        }
        Scheduler.Instance.RemoveTimer(EnableBtnClick);
        base.OnDestroy();
    }

    private void GetText() {
        var texts = GetComponentsInChildren<Text>();
        SetText(texts);
    }

    public void SetText(Text text) {
        SetText(new Text[] {text});
    }

    public void SetText(Text[] text) {
        // A null or empty array leaves any earlier wrappers in place.
        _hasText = text != null && text.Length > 0;
        if (_hasText) {
            _btnTexts = new UIText[text.Length];
            for (int i = 0; i < text.Length; i++) {
                _btnTexts[i] = new UIText(text[i]);
            }
        }
    }

    public void SetBtnState(bool state, bool disableClick = true) {
        // With disableClick false the button is greyed but still takes clicks.
        if (this.image != null && disableClick) {
            this.image.raycastTarget = state;
        }
        var imgs = this.gameObject.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgs.Length; i++) {
            CommonFunction.SetImgGray(imgs[i], !state);
        }
        // Retried here in case no labels were found when the button woke.
        if (_btnTexts == null) {
            GetText();
        }
        if (_btnTexts == null) return;
        for (int i = 0; i < _btnTexts.Length; i++) {
            _btnTexts[i].SetGray(!state);
        }
        
    }
}
