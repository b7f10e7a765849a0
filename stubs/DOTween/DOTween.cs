// Replacement of DOTween (DG.Tweening): the static entry points and the hidden frame component (written from the game's calls).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Keeps the live tweens and advances them each frame (Update, Time.deltaTime) through a hidden
    /// component made on the first tween and kept across scene loads. A tween whose target was destroyed, or whose
    /// setter throws (a destroyed object behind it), is killed silently; exceptions from OnComplete are logged.</summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        static DOTween() { EngineHost.OnReset += () => { tweens.Clear(); runner = null; }; }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Float(null, getter, setter, endValue, duration);

        /// <summary>Tweens only the alpha of the color; the other channels are read anew on every step.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
            => Float(null, () => getter().a, x => { Color c = getter(); c.a = x; setter(c); }, endValue, duration);

        /// <summary>Kills the tweens whose target (or id) is targetOrId; with complete, they jump to their end and fire OnComplete.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !Equals(t.target, targetOrId)) continue;
                n++;
                if (!complete) { t.active = false; continue; }
                try { t.GotoEnd(); } catch (Exception) { t.active = false; continue; }
                Finish(t);
            }
            tweens.RemoveAll(t => !t.active);
            return n;
        }

        /// <summary>True while a tween with this target (or id) lives, its delay included.</summary>
        public static bool IsTweening(object targetOrId) => tweens.Exists(t => t.active && Equals(t.target, targetOrId));

        internal static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration)
        {
            var t = new Tweener(target, duration);
            float a = 0, b = 0;
            t.startup = () => { a = get(); b = t.relative ? a + end : end; };
            t.apply = e => set(a + (b - a) * e);
            return Add(t);
        }

        internal static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
        {
            var t = new Tweener(target, duration);
            Vector3 a = default, b = default;
            t.startup = () => { a = get(); b = t.relative ? a + end : end; };
            t.apply = e => set(Vector3.LerpUnclamped(a, b, e));
            return Add(t);
        }

        internal static Tweener Add(Tweener t)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                bool done;
                try { done = t.Step(dt); } catch (Exception) { t.active = false; continue; }
                if (done) Finish(t);
            }
            tweens.RemoveAll(t => !t.active);
        }

        static void Finish(Tween t)
        {
            t.active = false;
            if (t.onComplete == null) return;
            try { t.onComplete(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>The hidden object "[DOTween]" that moves the tweens on in the frame loop.</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }
}
