/*
 * Wraps a Text and its Outline, if it has one, and keeps their colors from construction. SetGray
 * swaps between those colors and the fixed grey colors in GlobalConst, and TextColor holds all
 * four colors.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UIText {
    public Text text;
    public TextColor txtColor;
    public Outline outLine;
    private bool _hasOutline;

    public UIText(Text txt) {
        text = txt;
        txtColor = new TextColor();
        txtColor.Normal = txt.color;
        outLine = txt.GetComponent<Outline>();
        _hasOutline = outLine != null;
        // Without an outline, the default black Outline color is never applied, because SetGray
        // skips the outline.
        if (_hasOutline) {
            txtColor.Outline = outLine.effectColor;
        }
    }


    public void SetGray(bool isGray) {
        text.color = isGray ? txtColor.Gray : txtColor.Normal;
        if (_hasOutline) {
            outLine.effectColor = isGray ? txtColor.GrayOutline : txtColor.Outline;
        }
    }

    public class TextColor {
        public Color Normal;
        public Color Outline;
        public Color Gray;
        public Color GrayOutline;

        public TextColor() {
            Normal = Color.white;
            Outline = Color.black;
            Gray = GlobalConst.BTN_TEXT_GRAY_COLOR;
            GrayOutline = GlobalConst.BTN_TEXT_OUTLINE_GRAY_COLOR;
        }
    }
}
