// Replacement of DOTween (DG.Tweening): the Transform shortcuts the game calls (written from the game's calls).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Transform tweens; their target is the Transform (what DOTween.Kill/IsTweening match).
    /// The X/Y variants change one axis of the current position on every step.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.Vector(tr, () => tr.position, v => tr.position = Snap(v, snapping), endValue, duration);

        public static Tweener DOMoveX(this Transform tr, float endValue, float duration, bool snapping = false)
            => DOTween.Float(tr, () => tr.position.x, x => { Vector3 p = tr.position; p.x = Snap(x, snapping); tr.position = p; }, endValue, duration);

        public static Tweener DOMoveY(this Transform tr, float endValue, float duration, bool snapping = false)
            => DOTween.Float(tr, () => tr.position.y, y => { Vector3 p = tr.position; p.y = Snap(y, snapping); tr.position = p; }, endValue, duration);

        public static Tweener DOLocalMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.Vector(tr, () => tr.localPosition, v => tr.localPosition = Snap(v, snapping), endValue, duration);

        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration, bool snapping = false)
            => DOTween.Float(tr, () => tr.localPosition.x, x => { Vector3 p = tr.localPosition; p.x = Snap(x, snapping); tr.localPosition = p; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform tr, float endValue, float duration, bool snapping = false)
            => DOTween.Float(tr, () => tr.localPosition.y, y => { Vector3 p = tr.localPosition; p.y = Snap(y, snapping); tr.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration)
            => DOTween.Vector(tr, () => tr.localScale, v => tr.localScale = v, endValue, duration);

        public static Tweener DORotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(tr, false, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(tr, true, endValue, duration, mode);

        /// <summary>Euler angles tweened from the current ones; Fast takes the short way round on each axis,
        /// FastBeyond360 turns the whole difference (720 = two turns).</summary>
        static Tweener Rotate(Transform tr, bool local, Vector3 end, float duration, RotateMode mode)
        {
            var t = new Tweener(tr, duration);
            Vector3 a = default, b = default;
            t.startup = () =>
            {
                a = (local ? tr.localRotation : tr.rotation).eulerAngles;
                b = t.relative ? a + end : end;
                // This stub changes the end only for Fast; WorldAxisAdd and LocalAxisAdd are
                // lerped on the Euler angles like FastBeyond360, unlike DOTween, which applies
                // them as a turn about the world or local axes.
                if (mode == RotateMode.Fast && !t.relative)
                    for (int i = 0; i < 3; i++)
                    {
                        float d = (b[i] - a[i]) % 360f;
                        if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
                        b[i] = a[i] + d;
                    }
            };
            t.apply = e =>
            {
                Quaternion q = Quaternion.Euler(Vector3.LerpUnclamped(a, b, e));
                if (local) tr.localRotation = q; else tr.rotation = q;
            };
            return DOTween.Add(t);
        }

        /// <summary>Shakes the local rotation back and forth around its start, weaker with each of
        /// vibrato-per-second swings (randomness jitters their size), ending where it began.</summary>
        public static Tweener DOShakeRotation(this Transform tr, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            var t = new Tweener(tr, duration) { ease = Ease.Linear };
            Vector3 a = default; Vector3[] pts = null;
            t.startup = () =>
            {
                a = tr.localRotation.eulerAngles;
                int n = Mathf.Max(2, (int)(vibrato * duration));
                pts = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                    pts[i] = strength * ((1f - (float)i / n) * (i % 2 == 0 ? -1 : 1) * Random.Range(1f - Mathf.Clamp01(randomness / 180f), 1f));
            };
            t.apply = e =>
            {
                float s = Mathf.Clamp01(e) * (pts.Length - 1);
                int i = Mathf.Min((int)s, pts.Length - 2);
                tr.localRotation = Quaternion.Euler(a + Vector3.LerpUnclamped(pts[i], pts[i + 1], s - i));
            };
            return DOTween.Add(t);
        }

        /// <summary>Moves along a Catmull-Rom curve from the current position through the waypoints,
        /// at even speed along the path (each stretch timed by its length).</summary>
        public static Tweener DOPath(this Transform tr, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom)
        {
            // pathType is ignored here: every path is a Catmull-Rom curve, unlike DOTween, where
            // PathType.Linear runs in straight lines between waypoints and is the default.
            var t = new Tweener(tr, duration);
            Vector3[] p = null; float[] len = null; float total = 0;
            t.startup = () =>
            {
                p = new Vector3[path.Length + 1];
                p[0] = tr.position;
                path.CopyTo(p, 1);
                len = new float[p.Length - 1];
                for (int i = 0; i < len.Length; i++) total += len[i] = Vector3.Distance(p[i], p[i + 1]);
            };
            t.apply = e =>
            {
                float d = e * total;
                int i = 0;
                while (i < len.Length - 1 && (d > len[i] || len[i] <= 0)) { d -= len[i]; i++; }
                float u = len[i] > 0 ? d / len[i] : 1f;
                Vector3 p0 = p[i > 0 ? i - 1 : i], p1 = p[i], p2 = p[i + 1], p3 = p[i + 2 < p.Length ? i + 2 : i + 1];
                tr.position = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
            };
            return DOTween.Add(t);
        }

        static float Snap(float v, bool snapping) => snapping ? Mathf.Round(v) : v;
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
    }
}
