// Replacement for DOTween (DG.Tweening): tweens that really interpolate, advanced each frame by
// Time.deltaTime from a hidden MonoBehaviour; eases, sequences, loops, delay, From, Kill/Complete,
// callbacks and path tweens, with the members the project's code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom, CubicBezier }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    [Flags] public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public abstract class Tween
    {
        public object target;
        internal float duration, delay, delayLeft, elapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative, isSpeedBased, autoKill = true, isBackwards, isPlaying = true, isComplete, active = true, started, isFrom;
        internal Sequence sequence;
        internal TweenCallback onComplete, onKill, onRewind;
        internal TweenCallback<int> onWaypointChange;

        protected Tween() { DOTween.Add(this); }

        /// <summary>Reads start values, once, when the tween first runs.</summary>
        internal virtual void Startup() { }

        /// <summary>Sets the target for the eased share of one loop.</summary>
        internal abstract void Apply(float t);

        float Full { get { return loops < 0 ? float.MaxValue : duration * loops; } }

        internal void Advance(float dt)
        {
            if (!active || !isPlaying) return;
            if (delayLeft > 0 && !isBackwards)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            Goto(elapsed + (isBackwards ? -dt : dt), true);
        }

        internal void Goto(float to, bool withCallbacks)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed = Math.Max(0, Math.Min(to, Full));
            if (duration <= 0)
            {
                Apply(1);
            }
            else
            {
                int loop = (int)Math.Min(Math.Floor(elapsed / duration), loops < 0 ? int.MaxValue : loops - 1);
                float local = (elapsed - loop * duration) / duration;
                if (loopType == LoopType.Yoyo && loop % 2 == 1) local = 1 - local;
                Apply(Easing.Evaluate(ease, local));
            }
            if (!isBackwards && elapsed >= Full)
            {
                isPlaying = false;
                if (isComplete) return;
                isComplete = true;
                if (withCallbacks && onComplete != null) onComplete();
                if (autoKill && sequence == null) Kill(false);
            }
            else if (isBackwards && elapsed <= 0)
            {
                isPlaying = false;
                if (withCallbacks && onRewind != null) onRewind();
            }
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Goto(Full, true);
            active = false;
            DOTween.Remove(this);
            if (onKill != null) onKill();
        }

        public void Complete(bool withCallbacks = false)
        {
            if (!active || loops < 0) return;
            isBackwards = false;
            delayLeft = 0;
            Goto(Full, withCallbacks);
        }

        public void Pause() { isPlaying = false; }

        public void Play()
        {
            if (active) isPlaying = !(isComplete && !isBackwards);
        }

        public void Restart()
        {
            if (!active) return;
            isBackwards = false;
            isComplete = false;
            delayLeft = delay;
            Goto(0, false);
            isPlaying = true;
        }

        public void Rewind()
        {
            if (!active) return;
            isPlaying = false;
            isComplete = false;
            Goto(0, false);
            if (onRewind != null) onRewind();
        }

        public void PlayBackwards()
        {
            if (!active) return;
            isBackwards = true;
            isComplete = false;
            isPlaying = elapsed > 0;
        }

        public bool IsActive() { return active; }
        public bool IsPlaying() { return active && isPlaying; }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SwapFrom();
        /// <summary>The distance the tween covers, for speed-based tweens.</summary>
        internal virtual float Length() { return 1; }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> _items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            if (t == null) return this;
            DOTween.Remove(t);
            t.sequence = this;
            t.elapsed = 0;
            float length = t.delay + (t.loops < 0 ? 0 : t.duration * t.loops);
            _items.Add(new KeyValuePair<float, Tween>(duration + t.delay, t));
            duration += length;
            return this;
        }

        internal override void Apply(float t)
        {
            float time = t * duration;
            foreach (var item in isBackwards ? Enumerable.Reverse(_items) : _items)
            {
                if (time < item.Key && !item.Value.started) continue;
                item.Value.Goto(time - item.Key, true);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static DOTweenComponent _component;

        internal static void Add(Tween t)
        {
            if (_component == null)
            {
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(t);
        }

        internal static void Remove(Tween t) { _tweens.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (var t in _tweens.ToList()) t.Advance(dt);
        }

        internal static List<Tween> TweensOf(object target)
        {
            return _tweens.Where(t => t.active && ReferenceEquals(t.target, target)).ToList();
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static TweenerCore<T, T, NoOptions> To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
        {
            return new TweenerCore<T, T, NoOptions>(null, getter, setter, endValue, duration, Lerp.For<T>());
        }

        public static int Kill(object target, bool complete = false)
        {
            var list = TweensOf(target);
            foreach (var t in list) t.Kill(complete);
            return list.Count;
        }
    }

    /// <summary>Advances every tween by the frame's deltaTime.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    internal static class Easing
    {
        public static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return Pow(t, 4);
                case Ease.OutQuart: return 1 - Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * Pow(t, 4) : 1 - Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return Pow(t, 5);
                case Ease.OutQuint: return 1 - Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * Pow(t, 5) : 1 - Pow(-2 * t + 2, 5) / 2;
                case Ease.InExpo: return t == 0 ? 0 : Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - Pow(2, -10 * t);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: return 1 + (s + 1) * Pow(t - 1, 3) + s * Pow(t - 1, 2);
                case Ease.InElastic: return 1 - Evaluate(Ease.OutElastic, 1 - t);
                case Ease.OutElastic:
                    return t == 0 || t == 1 ? t : Pow(2, -10 * t) * (float)Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1;
                case Ease.InBounce: return 1 - Evaluate(Ease.OutBounce, 1 - t);
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                // InOutExpo, InOutCirc, InOutElastic, InOutBack and InOutBounce have no case here
                // and get this OutQuad curve, unlike DOTween, where each has its own in-out curve.
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        static float Pow(float x, float p) { return (float)Math.Pow(x, p); }
    }

    internal static class Lerp
    {
        public static Func<T, T, float, T> For<T>()
        {
            object f = null;
            if (typeof(T) == typeof(float)) f = (Func<float, float, float, float>)((a, b, t) => a + (b - a) * t);
            else if (typeof(T) == typeof(Vector3)) f = (Func<Vector3, Vector3, float, Vector3>)Vector3.LerpUnclamped;
            else if (typeof(T) == typeof(Vector2)) f = (Func<Vector2, Vector2, float, Vector2>)((a, b, t) => Vector3.LerpUnclamped(a, b, t));
            else if (typeof(T) == typeof(Color)) f = (Func<Color, Color, float, Color>)Color.LerpUnclamped;
            // Only float, Vector3, Vector2 and Color are handled, and any other type, such as int
            // or Quaternion, throws NotSupportedException when the tween is created, whereas
            // DOTween can tween those types.
            if (f == null) throw new NotSupportedException("no tween for " + typeof(T));
            return (Func<T, T, float, T>)f;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public struct NoOptions { }

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        readonly DOGetter<T1> _getter;
        readonly DOSetter<T1> _setter;
        readonly Func<T1, T1, float, T1> _lerp;
        public T1 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        internal T1 from, to;

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T1, float, T1> lerp)
        {
            this.target = target;
            _getter = getter;
            _setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            _lerp = lerp;
        }

        internal override void Startup()
        {
            if (isFrom) return;
            startValue = _getter();
            from = startValue;
            if (!(endValue is T1)) return;
            to = (T1)(object)endValue;
            if (isRelative) to = Add(from, to);
            if (isSpeedBased) duration = Length() / Math.Max(duration, 1e-6f);
        }

        static T1 Add(T1 a, T1 b)
        {
            if (a is Vector3) return (T1)(object)((Vector3)(object)a + (Vector3)(object)b);
            if (a is float) return (T1)(object)((float)(object)a + (float)(object)b);
            // Only Vector3 and float values are added for relative tweens; for Vector2, Color or
            // other types the end value is used as given, unlike DOTween, which adds it to the
            // start value.
            return b;
        }

        internal override float Length()
        {
            if (from is Vector3) return Vector3.Distance((Vector3)(object)from, (Vector3)(object)to);
            // Distance is measured only for Vector3, so a speed-based float or Color tween lasts 1
            // divided by the speed whatever the change, unlike DOTween, which divides the actual
            // change by the speed.
            return 1;
        }

        internal override void SwapFrom()
        {
            if (!(endValue is T1)) return;
            isFrom = true;
            to = startValue = _getter();
            from = (T1)(object)endValue;
            _setter(from);
        }

        internal override void Apply(float t) { _setter(Value(t)); }

        internal virtual T1 Value(float t) { return _lerp(from, to, t); }
    }
}
