// Stand-in for DOTween (DG.Tweening), written from the game's calls: tweens run in scaled time,
// take their start value on their first step, end exactly on the end value (shakes and punches
// where they began) and run onComplete once; DOPause holds a transform's tweens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { OutQuad, InOutQuad }
    public enum ShakeRandomnessMode { Full, Harmonic }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        internal Object target;
        internal float duration, elapsed;
        internal bool started, paused, relative;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal Func<bool, Action<float>> startup;   // (relative) -> apply(progress)
        internal Action from;
        Action<float> apply;

        internal float Eased(float p)
        {
            if (curve != null) return curve.Evaluate(p);
            return ease == Ease.InOutQuad ? (p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p)) : 1 - (1 - p) * (1 - p);
        }

        // Returns false once finished.
        internal bool Step(float dt)
        {
            if (!started)
            {
                started = true;
                apply = startup(relative);
            }
            elapsed += dt;
            float p = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(p >= 1 ? 1 : Eased(p));
            onUpdate?.Invoke();
            if (p < 1) return true;
            onComplete?.Invoke();
            return false;
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.from?.Invoke(); return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Make<T>(Object target, Func<T> get, Action<T> set, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var t = new Tweener { target = target, duration = duration };
            t.startup = relative =>
            {
                T start = get();
                T to = relative ? add(start, end) : end;
                return p => set(lerp(start, to, p));
            };
            t.from = () =>
            {
                T now = get();
                set(end);
                end = now;
            };
            tweens.Add(t);
            return t;
        }

        internal static Tweener Make(Object target, float duration, Func<Action<float>> startup)
        {
            var t = new Tweener { target = target, duration = duration, startup = _ => startup() };
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make<float>(null, () => getter(), v => setter(v), endValue, duration, (a, b, p) => a + (b - a) * p, (a, b) => a + b);

        internal static void Pause(Object target)
        {
            foreach (var t in tweens) if (ReferenceEquals(t.target, target)) t.paused = true;
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (!(t.target is null) && t.target == null) { tweens.Remove(t); continue; }
                if (t.paused) continue;
                bool alive;
                try { alive = t.Step(dt); }
                catch (Exception ex) { Engine.Report(ex); alive = false; }
                if (!alive) tweens.Remove(t);
            }
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Seeded with 1, so shakes repeat the same offsets every run; the library's shakes are not
        /// fixed this way.
        /// </summary>
        static readonly System.Random shakeRandom = new System.Random(1);
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => Vector3.LerpUnclamped(a, b, p);
        static Vector3 Add(Vector3 a, Vector3 b) => a + b;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, () => t.position, v => t.position = v, endValue, duration, Lerp, Add);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, Lerp, Add);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, () => t.localScale, v => t.localScale = v, endValue, duration, Lerp, Add);
        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(Vector3.one * endValue, duration);
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, () => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration, Lerp, Add);

        /// <summary>
        /// snapping is ignored, and the library returns a Sequence rather than a Tweener.
        /// </summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            DOTween.Make(t, duration, () =>
            {
                var start = t.position;
                return p => t.position = Lerp(start, endValue, p) + Vector3.up * jumpPower * (float)Math.Abs(Math.Sin(p * Math.PI * numJumps));
            });

        /// <summary>
        /// pathType, pathMode and resolution are ignored: the path is straight lines, with the time
        /// split evenly between segments whatever their length.
        /// </summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10) =>
            DOTween.Make(t, duration, () => p =>
            {
                if (path.Length == 0) return;
                float x = p * (path.Length - 1);
                int i = Math.Min((int)x, path.Length - 2);
                t.position = path.Length == 1 ? path[0] : Lerp(path[i], path[i + 1], x - i);
            });

        static Tweener Shake(Transform t, Func<Vector3> get, Action<Vector3> set, float duration, float strength, bool fadeOut) =>
            DOTween.Make(t, duration, () =>
            {
                var start = get();
                return p =>
                {
                    if (p >= 1) { set(start); return; }
                    float s = strength * (fadeOut ? 1 - p : 1);
                    set(start + new Vector3((float)(shakeRandom.NextDouble() * 2 - 1) * s, (float)(shakeRandom.NextDouble() * 2 - 1) * s, 0));
                };
            });

        /// <summary>
        /// vibrato, randomness, snapping and randomnessMode are ignored; each step jumps to a fresh
        /// random offset in x and y.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90,
            bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            Shake(t, () => t.position, v => t.position = v, duration, strength, fadeOut);

        /// <summary>
        /// vibrato and randomness are ignored, as in DOShakePosition here.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90, int vibrato = 10, float randomness = 90,
            bool fadeOut = true) =>
            Shake(t, () => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v), duration, strength, fadeOut);

        /// <summary>
        /// elasticity is ignored.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            DOTween.Make(t, duration, () =>
            {
                var start = t.localScale;
                return p => t.localScale = p >= 1 ? start : start + punch * (float)(Math.Sin(p * Math.PI * Math.Max(1, vibrato)) * (1 - p));
            });

        /// <summary>
        /// The library returns the number of tweens paused; here nothing is returned.
        /// </summary>
        public static void DOPause(this Transform t) => DOTween.Pause(t);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            DOTween.Make(r, () => r.color.a, a => { var c = r.color; c.a = a; r.color = c; }, endValue, duration,
                (a, b, p) => a + (b - a) * p, (a, b) => a + b);

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            DOTween.Make(g, () => g.color, c => g.color = c, endValue, duration, Color.Lerp,
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            DOTween.Make(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, endValue, duration,
                (a, b, p) => a + (b - a) * p, (a, b) => a + b);
    }
}
