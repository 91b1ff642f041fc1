/*
 * Static passthroughs from Lua to DOTween. Most build a Vector3 or Color from plain floats, or
 * wrap an Action in a TweenCallback, so a script can pass numbers and functions instead of Unity
 * structs and DOTween delegates. Each returns or changes the tween that DOTween itself returns.
 * PathLerp is the one helper that computes something here: it samples a Catmull-Rom path at evenly
 * spaced percentages.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DOTween calls for Lua scripts, each handed straight to DOTween.
/// </summary>
public class DoTweenPathLuaUtil
{
    public static TweenerCore<Vector3, Path, PathOptions> DOPath(Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution = 10, Color? gizmoColor = null)
    {
        return target.DOPath(path, duration, pathType, pathMode, resolution, gizmoColor);
    }

    public static void SetEase(TweenerCore<Vector3, Path, PathOptions> t, Ease ease) { t.SetEase(ease); }
    /// <summary>
    /// Takes the ease as an int and casts it to Ease, so Lua can pass the enum's numeric value.
    /// </summary>
    public static void SetEaseTweener(Tween t, int ease) { t.SetEase((Ease)ease); }
    public static void SetRelative(TweenerCore<Vector3, Path, PathOptions> t) { t.SetRelative(); }

    /// <summary>
    /// forwardDirection and up are passed on as given, null included.
    /// </summary>
    public static void SetLookAt(TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
    {
        t.SetLookAt(lookAhead, forwardDirection, up);
    }

    /// <summary>
    /// Looks at a fixed point built from three floats, unlike SetLookAt, which uses a look-ahead.
    /// </summary>
    public static void SetLookAtPosition(TweenerCore<Vector3, Path, PathOptions> t, float x, float y, float z, Vector3? forwardDirection = null, Vector3? up = null)
    {
        t.SetLookAt(new Vector3(x, y, z), forwardDirection, up);
    }

    public static void SetOptions(TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition, AxisConstraint lockRotation)
    {
        t.SetOptions(closePath, lockPosition, lockRotation);
    }

    /// <summary>
    /// Wraps the Action so Lua gets the index of each waypoint reached.
    /// </summary>
    public static void OnWaypointChanged(TweenerCore<Vector3, Path, PathOptions> t, Action<int> action)
    {
        t.OnWaypointChange(new TweenCallback<int>(action));
    }

    public static Tweener DOScaleX(Transform target, float endValue, float duration) { return target.DOScaleX(endValue, duration); }
    /// <summary>
    /// The three floats form the target scale.
    /// </summary>
    public static Tweener DoScale(Transform target, float x, float y, float z, float duration) { return target.DOScale(new Vector3(x, y, z), duration); }
    public static Tweener DOMove(Transform target, Vector3 endValue, float duration) { return target.DOMove(endValue, duration); }
    public static Tweener DOMoveX(Transform target, float endValue, float duration) { return target.DOMoveX(endValue, duration); }
    public static Tweener DOLocalMove(Transform target, Vector3 endValue, float duration) { return target.DOLocalMove(endValue, duration); }
    /// <summary>
    /// The overload with three floats builds the target local position for callers that have no
    /// Vector3.
    /// </summary>
    public static Tweener DOLocalMove(Transform target, float x, float y, float z, float duration) { return target.DOLocalMove(new Vector3(x, y, z), duration); }
    public static Tweener DOLocalMoveX(Transform target, float endValue, float duration) { return target.DOLocalMoveX(endValue, duration); }
    public static Tweener DOLocalMoveY(Transform target, float endValue, float duration) { return target.DOLocalMoveY(endValue, duration); }
    public static Tweener DOLocalMoveZ(Transform target, float endValue, float duration) { return target.DOLocalMoveZ(endValue, duration); }

    /// <summary>
    /// The angles are in degrees and form the end rotation; mode is passed on unchanged.
    /// </summary>
    public static Tweener DoRotation(Transform target, float x, float y, float z, float duration, RotateMode mode)
    {
        return target.DORotate(new Vector3(x, y, z), duration, mode);
    }

    public static Tweener DoLocalRotation(Transform target, float x, float y, float z, float duration)
    {
        return target.DOLocalRotate(new Vector3(x, y, z), duration);
    }

    /// <summary>
    /// Only x is tweened. The y and z values are read once here from the current local Euler angles
    /// and kept as the end values.
    /// </summary>
    public static Tweener DoLocalRotationX(Transform target, float x, float duration)
    {
        Vector3 angles = target.localEulerAngles;
        return target.DOLocalRotate(new Vector3(x, angles.y, angles.z), duration);
    }

    /// <summary>
    /// The four floats form the end colour, with alpha included.
    /// </summary>
    public static Tweener DoColor(Image target, float r, float g, float b, float a, float duration)
    {
        return target.DOColor(new Color(r, g, b, a), duration);
    }

    public static void SetSpeedBased(Tween t, bool isSpeedBased) { t.SetSpeedBased(isSpeedBased); }
    public static void SetAutoKill(Tween t, bool autoKill) { t.SetAutoKill(autoKill); }
    public static void SetRecyclable(Tween t, bool recyclable) { t.SetRecyclable(recyclable); }
    public static void Kill(Tween t, bool complete) { t.Kill(complete); }
    public static bool IsActive(Tween t) { return t.IsActive(); }
    public static bool IsPlaying(Tween t) { return t.IsPlaying(); }
    /// <summary>
    /// The Action is wrapped in a TweenCallback; OnRewind below does the same.
    /// </summary>
    public static void OnComplete(Tween t, Action action) { t.OnComplete(new TweenCallback(action)); }
    public static void OnRewind(Tween t, Action action) { t.OnRewind(new TweenCallback(action)); }
    /// <summary>
    /// loops and loopType go straight to SetLoops.
    /// </summary>
    public static void SetLoop(Tween t, int loops, LoopType loopType) { t.SetLoops(loops, loopType); }
    public static void SetDelay(Tween t, float delay) { t.SetDelay(delay); }

    /// <summary>
    /// These calls act on the tweens of the given Transform, not on one Tween handle.
    /// </summary>
    public static void DOPause(Transform target) { target.DOPause(); }
    public static void DOPlay(Transform target) { target.DOPlay(); }
    public static void DORewind(Transform target) { target.DORewind(); }
    public static void DORestart(Transform target) { target.DORestart(); }
    public static void DOPlayBackwards(Transform target) { target.DOPlayBackwards(); }
    /// <summary>
    /// The _Comp variants accept any Component instead of only a Transform.
    /// </summary>
    public static void DOPlay_Comp(Component target) { target.DOPlay(); }
    public static void DORestart_Comp(Component target) { target.DORestart(); }
    public static void DOPlayBackwards_Comp(Component target) { target.DOPlayBackwards(); }

    /// <summary>
    /// Ten points a segment along a Catmull-Rom path through the given points.
    /// </summary>
    public static Vector3[] PathLerp(Vector3[] points)
    {
        const int resolution = 10;
        Path path = new Path(PathType.CatmullRom, points, resolution);
        // Ten samples per segment plus the end point: 4 points give 3 × 10 + 1 = 31.
        int count = (points.Length - 1) * resolution + 1;
        // Math.Max keeps at least one slot; a single point gives count 1.
        Vector3[] result = new Vector3[Math.Max(count, 1)];
        for (int i = 0; i < result.Length; i++)
            result[i] = path.GetPoint(result.Length == 1 ? 0 : (float)i / (result.Length - 1));
        return result;
    }
}
