// Replacement of DOTween (DG.Tweening): tweens, their settings and callbacks (written from the game's calls).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only these eases exist, numbered from Linear = 0, whereas DOTween's Ease starts with Unset
    /// and has many more members; LoopType, RotateMode and PathType below likewise lack DOTween's
    /// Incremental, axis-add, Linear and CubicBezier members.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, OutQuart, InExpo, OutExpo, InOutCirc, InElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { CatmullRom }

    /// <summary>A running tween: waits its delay, reads its start values, then moves a value through the eased
    /// curve for each loop. Advanced by DOTween's hidden frame component.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, started, active = true;
        internal TweenCallback onComplete;
        internal Action startup;        // reads the start values (when the delay has passed)
        internal Action<float> apply;   // sets the value for an eased 0..1 position

        internal Tween(object target, float duration) { this.target = target; this.duration = duration; }

        /// <summary>Advances by dt; true when the last loop has ended (the end value is then set).</summary>
        internal bool Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { active = false; return false; }
            if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
            if (!started) { started = true; startup(); }
            position += dt;
            int done = duration > 0 ? (int)(position / duration) : int.MaxValue;
            if (loops > 0 && done >= loops) { apply(EndPosition()); return true; }
            float t = (position - done * duration) / duration;
            if (loopType == LoopType.Yoyo && done % 2 == 1) t = 1 - t;
            apply(Evaluate(ease, t));
            return false;
        }

        internal void GotoEnd()
        {
            if (!started) { started = true; startup(); }
            apply(EndPosition());
        }

        float EndPosition() => loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f;

        internal static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f, pi = (float)Math.PI;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * pi / 2);
                case Ease.OutSine: return (float)Math.Sin(t * pi / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(pi * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutQuart: { float u = 1 - t; return 1 - u * u * u * u; }
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutCirc:
                    return t < 0.5f ? -0.5f * ((float)Math.Sqrt(1 - 4 * t * t) - 1)
                                    : 0.5f * ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1);
                case Ease.InElastic:
                    {   // amplitude 1, period 0.3
                        if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                        float u = t - 1;
                        return -(float)(Math.Pow(2, 10 * u) * Math.Sin((u - 0.075f) * 2 * pi / 0.3f));
                    }
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: { float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
                case Ease.InOutBack:
                    {
                        float u = t * 2;
                        if (u < 1) return 0.5f * u * u * ((s2 + 1) * u - s2);
                        u -= 2; return 0.5f * (u * u * ((s2 + 1) * u + s2) + 2);
                    }
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1 - Bounce(1 - 2 * t)) : 0.5f * Bounce(2 * t - 1) + 0.5f;
            }
            return t;
        }

        static float Bounce(float t)
        {
            const float k = 7.5625f, d = 2.75f;
            if (t < 1 / d) return k * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
            t -= 2.625f / d; return k * t * t + 0.984375f;
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration) { }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// No overshoot, amplitude or period argument is taken, unlike DOTween's SetEase overloads:
        /// Back eases always use an overshoot of 1.70158 (InOutBack scales it by 1.525) and
        /// InElastic always uses amplitude 1 and period 0.3.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>loops: how many times the tween plays (-1 = forever); Yoyo plays every second loop backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            // Applies even after the tween has started, unlike DOTween, where SetLoops then has no
            // effect; here 0 becomes 1 and any negative count means forever.
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1); t.loopType = loopType; return t;
        }
    }
}

// Namespaces the game's files name in `using` lines; for other assemblies a namespace exists only when it holds a type.
namespace DG.Tweening.Core.Easing { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Core { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Options { internal static class NamespaceMarker { } }
