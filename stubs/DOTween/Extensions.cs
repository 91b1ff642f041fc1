// Replacement for DOTween (DG.Tweening): the shortcut, settings and control methods the project's
// code calls, and path tweens that move at constant speed along linear or Catmull-Rom paths.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        public bool isClosedPath;
        public AxisConstraint lockPositionAxis, lockRotationAxis;
        public float lookAhead;
        public Vector3? lookAtPosition, forward, up;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>Waypoints sampled into a polyline that is walked by length.</summary>
    public class Path
    {
        public PathType type;
        public Vector3[] wps;
        public int subdivisionsXSegment;
        readonly List<Vector3> _points = new List<Vector3>();
        readonly List<float> _lengths = new List<float>();
        readonly List<float> _wpLengths = new List<float>();
        public float length { get; private set; }

        public Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            wps = waypoints;
            this.subdivisionsXSegment = Math.Max(1, subdivisionsXSegment);
            Build();
        }

        void Build()
        {
            _points.Clear();
            _lengths.Clear();
            _wpLengths.Clear();
            int n = wps.Length;
            for (int i = 0; i < n; i++)
            {
                _wpLengths.Add(Add(wps[i]));
                if (i == n - 1 || type == PathType.Linear) continue;
                Vector3 p0 = wps[Math.Max(i - 1, 0)], p1 = wps[i], p2 = wps[i + 1], p3 = wps[Math.Min(i + 2, n - 1)];
                for (int s = 1; s < subdivisionsXSegment; s++)
                    Add(CatmullRom(p0, p1, p2, p3, (float)s / subdivisionsXSegment));
            }
            length = _lengths.Count > 0 ? _lengths[_lengths.Count - 1] : 0;
        }

        float Add(Vector3 p)
        {
            float l = _points.Count == 0 ? 0 : _lengths[_lengths.Count - 1] + Vector3.Distance(_points[_points.Count - 1], p);
            _points.Add(p);
            _lengths.Add(l);
            return l;
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (3 * p1 - p0 - 3 * p2 + p3) * t3);
        }

        /// <summary>The point at a share of the path's length.</summary>
        public Vector3 GetPoint(float perc)
        {
            if (_points.Count == 1 || length <= 0) return _points[0];
            float target = Mathf.Clamp01(perc) * length;
            int i = _lengths.FindIndex(l => l >= target);
            if (i <= 0) return _points[0];
            float seg = _lengths[i] - _lengths[i - 1];
            return Vector3.LerpUnclamped(_points[i - 1], _points[i], seg <= 0 ? 1 : (target - _lengths[i - 1]) / seg);
        }

        /// <summary>The last waypoint reached at a share of the path's length.</summary>
        public int WaypointIndex(float perc)
        {
            float at = perc * length + 1e-4f;
            return Math.Max(0, _wpLengths.FindLastIndex(l => l <= at));
        }
    }
}

namespace DG.Tweening
{
    /// <summary>Adds the start position as the first waypoint when it starts.</summary>
    internal sealed class PathTweener : TweenerCore<Vector3, Path, PathOptions>
    {
        readonly Transform _transform;
        readonly bool _local;
        Path _path;
        int _waypoint = -1;

        internal PathTweener(Transform t, bool local, Path path, float duration)
            : base(t, () => local ? t.localPosition : t.position, v => { if (local) t.localPosition = v; else t.position = v; }, path, duration, null)
        {
            _transform = t;
            _local = local;
        }

        internal override void Startup()
        {
            startValue = _local ? _transform.localPosition : _transform.position;
            var points = new List<Vector3> { startValue };
            points.AddRange(endValue.wps.Select(p => isRelative ? p + startValue : p));
            if (plugOptions.isClosedPath) points.Add(startValue);
            _path = new Path(endValue.type, points.ToArray(), endValue.subdivisionsXSegment);
            if (isSpeedBased) duration = Length() / Math.Max(duration, 1e-6f);
        }

        internal override float Length() { return _path.length; }

        internal override Vector3 Value(float t)
        {
            Vector3 p = _path.GetPoint(t);
            AxisConstraint lockAxis = plugOptions.lockPositionAxis;
            if ((lockAxis & AxisConstraint.X) != 0) p.x = startValue.x;
            if ((lockAxis & AxisConstraint.Y) != 0) p.y = startValue.y;
            if ((lockAxis & AxisConstraint.Z) != 0) p.z = startValue.z;
            return p;
        }

        internal override void Apply(float t)
        {
            base.Apply(t);
            int wp = _path.WaypointIndex(t);
            if (wp != _waypoint)
            {
                _waypoint = wp;
                if (onWaypointChange != null) onWaypointChange(wp);
            }
            Vector3? look = plugOptions.lookAtPosition;
            if (look == null && plugOptions.lookAhead > 0) look = Value(Math.Min(1, t + plugOptions.lookAhead));
            if (look == null) return;
            Vector3 dir = look.Value - _transform.position;
            if (dir.magnitude < 1e-5f) return;
            Vector3 e = Quaternion.LookRotation(dir, plugOptions.up ?? Vector3.up).eulerAngles;
            AxisConstraint lockRot = plugOptions.lockRotationAxis;
            Vector3 old = _transform.eulerAngles;
            if ((lockRot & AxisConstraint.X) != 0) e.x = old.x;
            if ((lockRot & AxisConstraint.Y) != 0) e.y = old.y;
            if ((lockRot & AxisConstraint.Z) != 0) e.z = old.z;
            _transform.eulerAngles = e;
        }
    }

    public static class ShortcutExtensions
    {
        static TweenerCore<T, T, NoOptions> Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
        {
            return new TweenerCore<T, T, NoOptions>(target, getter, setter, endValue, duration, Lerp.For<T>());
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static TweenerCore<float, float, NoOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localScale.x, v => target.localScale = new Vector3(v, target.localScale.y, target.localScale.z), endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static TweenerCore<float, float, NoOptions> DOMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.position.x, v => target.position = new Vector3(v, target.position.y, target.position.z), endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static TweenerCore<float, float, NoOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localPosition.x, v => target.localPosition = new Vector3(v, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static TweenerCore<float, float, NoOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, duration);
        }

        public static TweenerCore<float, float, NoOptions> DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localPosition.z, v => target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, v), endValue, duration);
        }

        /// <summary>Fast takes the shortest way to each angle; the other modes turn the whole difference.</summary>
        static Vector3 EndAngles(Vector3 start, Vector3 end, RotateMode mode)
        {
            if (mode != RotateMode.Fast) return end;
            Func<float, float, float> near = (s, e) => s + (((e - s) % 360 + 540) % 360 - 180);
            return new Vector3(near(start.x, end.x), near(start.y, end.y), near(start.z, end.z));
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.eulerAngles;
            var t = Make(target, () => start, v => target.eulerAngles = v, EndAngles(start, endValue, mode), duration);
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) t.isRelative = true;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.localEulerAngles;
            var t = Make(target, () => start, v => target.localEulerAngles = v, EndAngles(start, endValue, mode), duration);
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) t.isRelative = true;
            return t;
        }

        /// <summary>
        /// This stub ignores pathMode and gizmoColor, unlike DOTween, where pathMode sets how a
        /// look-at orients the target in the 2D modes and gizmoColor colors the path drawn in the
        /// editor.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return new PathTweener(target, false, new Path(pathType, path, resolution), duration);
        }

        public static TweenerCore<float, float, NoOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Make(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static TweenerCore<Color, Color, NoOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return Make(target, () => target.color, v => target.color = v, endValue, duration);
        }

        public static TweenerCore<float, float, NoOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, () => target.color.a, v => { var c = target.color; c.a = v; target.color = c; }, endValue, duration);
        }

        /// <summary>Types the text in, a share of its characters at a time.</summary>
        public static TweenerCore<float, float, NoOptions> DOText(this Text target, string endValue, float duration)
        {
            return Make(target, () => 0f, v => target.text = endValue.Substring(0, (int)Math.Round(Mathf.Clamp01(v) * endValue.Length)), 1f, duration);
        }

        public static TweenerCore<float, float, NoOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Make(target, () => target.anchoredPosition.x, v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y), endValue, duration);
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        static int Each(Component target, Action<Tween> action)
        {
            var list = DOTween.TweensOf(target);
            foreach (var t in list) action(t);
            return list.Count;
        }

        public static int DOComplete(this Component target, bool withCallbacks = false) { return Each(target, t => t.Complete(withCallbacks)); }
        public static int DOPause(this Component target) { return Each(target, t => t.Pause()); }
        public static int DOPlay(this Component target) { return Each(target, t => t.Play()); }
        public static int DORestart(this Component target) { return Each(target, t => t.Restart()); }
        public static int DORewind(this Component target) { return Each(target, t => t.Rewind()); }
        public static int DOPlayBackwards(this Component target) { return Each(target, t => t.PlayBackwards()); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween { t.isSpeedBased = isSpeedBased; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        /// <summary>
        /// This stub ignores the flag, unlike DOTween, which uses it to decide whether a killed
        /// tween is pooled for reuse.
        /// </summary>
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.onRewind = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypointChange = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.SwapFrom(); return t; }

        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.plugOptions.isClosedPath = closePath;
            t.plugOptions.lockPositionAxis = lockPosition;
            t.plugOptions.lockRotationAxis = lockRotation;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            t.plugOptions.lookAhead = lookAhead;
            t.plugOptions.lookAtPosition = null;
            // forwardDirection is stored here and in the other overload, but Apply never reads it,
            // so the target always faces its look direction, unlike DOTween, which turns it so
            // that the given forward points that way.
            t.plugOptions.forward = forwardDirection;
            t.plugOptions.up = up;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, Vector3 lookAtPosition, Vector3? forwardDirection = null, Vector3? up = null)
        {
            t.plugOptions.lookAtPosition = lookAtPosition;
            t.plugOptions.forward = forwardDirection;
            t.plugOptions.up = up;
            return t;
        }
    }
}
