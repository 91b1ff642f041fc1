/*
 * Static shortcuts over DOTween for common UI effects: scale pops, rotations, moves, typewriter
 * text, and colour and alpha fades. Each method starts tweens on the given Transform, Image or
 * Text and returns nothing. Callers react through the optional TweenCallback, or stop scale, move
 * and rotate tweens with StopTween, which kills the tweens on a transform. Sequences play their
 * appended tweens one after another, and several two-step effects split the time 70/30 between an
 * overshoot and a settle.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UITweenManager
{
    /// <summary>
    /// 快速显示UI效果
    /// </summary>
    /// <param name="trans">Trans.</param>
    /// <param name="rate">Scale的大小</param>
    /// <param name="time">Time.</param>
    public static void ShowUIAnimShort(Transform trans, float rate = 1.2f, float time = 0.3f)
    {
        Sequence s = DOTween.Sequence();
        // With the defaults, the scale grows to 1.2 over 0.15s and returns to one over 0.15s. It
        // always ends at Vector3.one, whatever the starting scale was.
        s.Append(trans.DOScale(Vector3.one * rate, time / 2));
        s.Append(trans.DOScale(Vector3.one, time / 2));
    }

    /// <summary>
    /// 长时间显示UI效果
    /// </summary>
    /// <param name="trans">Trans.</param>
    public static void ShowUIAnimLong(Transform trans, float startf = 0.3f, float maxf = 1.2f, float time = 0.5f)
    {
        // The current scale is multiplied, not replaced, so calling this again before the sequence
        // finishes starts from a different size.
        trans.localScale *= startf;
        Sequence s = DOTween.Sequence();
        s.Append(trans.DOScale(Vector3.one * maxf, time * 0.7f));
        s.Append(trans.DOScale(Vector3.one, time * 0.3f));
    }

    /// <summary>
    /// 以动画效果改变Scale属性
    /// </summary>
    /// <param name="trans">Trans.</param>
    /// <param name="start">Start.</param>
    /// <param name="interpolation">Interpolation.</param>
    /// <param name="final">Final.</param>
    /// <param name="time">Time.</param>
    public static void ShowUIAnimChange(Transform trans, Vector3 start, Vector3 interpolation, Vector3 final, float time = 0.5f, TweenCallback callback = null)
    {
        trans.localScale = start;
        Sequence s = DOTween.Sequence();
        s.OnComplete(callback);
        // With time 0.5, the first step lasts 0.35s and the second 0.15s.
        s.Append(trans.DOScale(interpolation, time * 0.7f));
        s.Append(trans.DOScale(final, time * 0.3f));        
    }

    public static void ShowUIAnimChange(Transform trans, Vector3 start, Vector3 final, float time = 0.5f, TweenCallback callback = null)
    {
        trans.localScale = start;

        Sequence s = DOTween.Sequence();
        if (callback != null)
            s.OnComplete(callback);
        // The ease is set on the sequence, so OutQuint shapes the whole single scale step.
        s.SetEase(Ease.OutQuint);
        s.Append(trans.DOScale(final, time));
    }

    public static void ShowUIAnimChange(Transform trans, float time = 0.5f, float startf = 1.2f, float tmpf = 0.3f, float finalf = 1f)
    {
        // With the defaults, a scale of one jumps to 1.2, shrinks to 0.3 over 0.35s, then grows to
        // one over 0.15s.
        trans.localScale *= startf;

        Sequence s = DOTween.Sequence();
        s.Append(trans.DOScale(Vector3.one * tmpf, time * 0.7f));
        s.Append(trans.DOScale(Vector3.one * finalf, time * 0.3f));
    }

    /// <summary>
    /// 物体旋转动画
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="circle">转圈数</param>
    /// <param name="time">Time.</param>
    public static void Rotate(Transform trans, int circle, float time, bool isClockwise = true, bool isLoop = false)
    {
        // A positive Z angle turns counterclockwise in Unity, so clockwise turns use a negative
        // count.
        circle = isClockwise ? circle * -1 : circle;
        int loopNum = isLoop ? -1 : 1;

        // FastBeyond360 lets the angle pass 360, so circle 2 makes two full turns. A loop count of
        // -1 repeats forever.
        var tween = trans.DOLocalRotate(Vector3.forward * 360 * circle, time, RotateMode.FastBeyond360).SetLoops(loopNum).SetEase(Ease.Linear);

        tween.OnKill(delegate ()
        {
            Debug.Log(tween);
        });
    }

    public static void Rotate(Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
    {       
        target.DOLocalRotate(endValue, duration, mode).SetEase(Ease.Linear);
    }

    public static void MoveTo(Transform trans, Vector3 tarPos, float time, Ease ease = Ease.OutBack, TweenCallback callBack = null)
    {
        var tweener = trans.DOLocalMove(tarPos, time).SetEase(ease);
        if (callBack != null)
        {
            tweener.OnComplete(callBack);
        }
    }

    public static void MoveToX(Transform trans, float x, float time, Ease ease = Ease.OutBack, TweenCallback callBack = null)
    {
        var tweener = trans.DOLocalMoveX(x, time).SetEase(ease);
        if (callBack != null)
        {
            tweener.OnComplete(callBack);
        }
    }

    public static void MoveIn(Transform trans, Vector3 frmV3, float time)
    {
        // From() makes frmV3 the starting point and the current position the end.
        trans.DOLocalMove(frmV3, time).From().SetEase(Ease.OutBack);
    }

    public static void MoveIn(RectTransform trans, float time, int dir = 0)
    {
        var frmV3 = trans.localPosition;
        // dir 1 enters from the left, 2 from the right, 3 from below, and any other value from
        // above. For example, a 200-wide element with dir 1 starts at x -712.
        switch (dir)
        {
            case 1:
                frmV3 = new Vector3(-512 - trans.rect.size.x, frmV3.y, frmV3.z);
                break;
            case 2:
                frmV3 = new Vector3(512 + trans.rect.size.x, frmV3.y, frmV3.z);
                break;
            case 3:
                frmV3 = new Vector3(frmV3.x, -288 - trans.rect.size.y, frmV3.z);
                break;
            default:
                frmV3 = new Vector3(frmV3.x, 288 + trans.rect.size.y, frmV3.z);
                break;

        }

        trans.DOLocalMove(frmV3, time).From().SetEase(Ease.OutBounce);
    }

    /// <summary>
    /// 打印效果
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="msg">Message.</param>
    /// <param name="time">Time.</param>
    public static void PrintText(Text text, string msg, float time)
    {
        text.text = string.Empty;
        // The field is cleared first so DOText types msg from an empty string at a steady, linear
        // pace.
        text.DOText(msg, time).SetEase(Ease.Linear);
    }

    public static void ChangeImageColor(Image img, Color color, float time)
    {
        img.DOColor(color, time);
    }

    public static void StopTween(Transform trans)
    {
        trans.DOKill();
    }

    public static void ImageTwinkle(Image img, float time)
    {
        Color color = img.color;
        img.color = new Color(color.r, color.g, color.b, 0F);

        Sequence s = DOTween.Sequence();
        // The colour's alpha is forced to zero first, then rises to one and falls back to zero,
        // each over half of time, so the image ends transparent.
        s.Append(img.DOColor(new Color(color.r, color.g, color.b, 1), time / 2));
        s.Append(img.DOColor(new Color(color.r, color.g, color.b, 0), time / 2f));
    }

    public static void FadeIn(Image img, float time = 1f, bool isInOrOut = true, bool fromZeroOrOne = true, bool needHide = false)
    {
        Color color = img.color;
        float f1 = isInOrOut ? 0f : 1f;
        float f2 = isInOrOut ? 1f : 0f;
        // Only when fromZeroOrOne is set is the start alpha forced and the image enabled;
        // otherwise the fade starts from the current alpha.
        if (fromZeroOrOne)
        {
            img.color = new Color(color.r, color.g, color.b, f1);
            if (!img.enabled)
            {
                img.enabled = true;
            }
        }
        img.DOColor(new Color(color.r, color.g, color.b, f2), time).OnComplete(delegate ()
        {
            if (needHide)
            {
                img.enabled = false;
            }
        });
    }

    /// <summary>
    /// UI按钮点击放大效果
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="rate"></param>
    /// <param name="time"></param>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public static void ShowUIScale(Transform trans, float rate = 1.2f, float time = 3f, Ease type = Ease.OutElastic, TweenCallback callBack = null)
    {
        // Only the grow step runs, over half of time (1.5s by default), and the scale stays at
        // rate with no return to one.
        var tween = trans.DOScale(Vector3.one * rate, time / 2).SetEase(type);
        if (callBack != null)
            tween.OnComplete(callBack);
    }

    /// <summary>
    /// 物体移除点击后动画
    /// </summary>
    /// <param name="img">Image.</param>
    /// <param name="callBack">Call back.</param>
    public static void SetImgGameObjectFalse(Image img, Text txt, TweenCallback callBack = null, Image eff = null, float time = 0.5f)
    {
        Tweener t1 = img.DOColor(Color.clear, time);
        // The text and the optional effect image fade in 0.8 of time, so they are clear before the
        // image, whose end alone triggers callBack.
        txt.DOColor(Color.clear, time * 0.8f);
        if (eff != null)
            eff.DOColor(Color.clear, time * 0.8f);
        if (callBack != null)
            t1.OnComplete(callBack);
    }

    public static void AppearAndFlyUp(Image img, float tSize, Vector3 endSize, float tPos, Vector3 endPos, TweenCallback callBack)
    {
        Transform transTF = img.transform;
        transTF.localScale = Vector3.zero;
        transTF.DOScale(endSize, tSize).SetEase(Ease.InQuad);
        // Scaling and moving run together, but the 0.5s fade and callBack start only when the move
        // ends, even if the scale tween is still running.
        transTF.DOLocalMove(endPos, tPos).SetEase(Ease.InOutQuad).OnComplete(delegate ()
        {
            img.DOColor(Color.clear, 0.5f).OnComplete(callBack);
        });
    }

    /// <summary>
    /// 图片的渐变
    /// </summary>
    /// <param name="img"></param>
    /// <param name="startAlpha"></param>
    /// <param name="endAlpha"></param>
    /// <param name="timer"></param>
    /// <param name="callBack"></param>
    public static void DoAlpha(Image img, float startAlpha = 0f, float endAlpha = 1f, float timer = 1f, TweenCallback callBack = null)
    {
        Color color = img.color;
        color.a = startAlpha;
        img.color = color;
        // The start alpha is applied first, so the fade always begins from startAlpha rather than
        // from the image's current alpha.
        var tweener = img.DOFade(endAlpha, timer);
        if (callBack != null)
        {
            tweener.OnComplete(callBack);
        }
    }

}
