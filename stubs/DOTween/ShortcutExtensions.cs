// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on Transform, RectTransform and UI graphics, and DOKill.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public static class ShortcutExtensions {
        /// <summary>
        /// Fixed in this stub, whereas DOTween's DOPath takes this as a resolution argument that
        /// defaults to 10.
        /// </summary>
        const int PathSteps = 10;   // points sampled per curved path segment

        /// <summary>
        /// Unlike DOTween, the move and anchor shortcuts in this stub take no snapping argument, so
        /// their values are never rounded to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.position, e => target.position = Lerp(from, endValue, e));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.position.x, e => {
                Vector3 p = target.position;
                p.x = Lerp(from, endValue, e);
                target.position = p;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.position.y, e => {
                Vector3 p = target.position;
                p.y = Lerp(from, endValue, e);
                target.position = p;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localPosition.x, e => {
                Vector3 p = target.localPosition;
                p.x = Lerp(from, endValue, e);
                target.localPosition = p;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.localScale, e => target.localScale = Lerp(from, endValue, e));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            Vector3 from = default, by = default;
            return new Tweener(target, duration, () => {
                from = target.eulerAngles;
                by = AngleDelta(from, endValue, mode);
            }, e => target.eulerAngles = e == 1f ? endValue : from + by * e);
        }

        /// <summary>
        /// This stub has no RotateMode argument and always takes the short way round, whereas
        /// DOTween's DOLocalRotate lets the caller pick the mode.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) {
            Vector3 from = default, by = default;
            return new Tweener(target, duration, () => {
                from = target.localEulerAngles;
                by = AngleDelta(from, endValue, RotateMode.Fast);
            }, e => target.localEulerAngles = e == 1f ? endValue : from + by * e);
        }

        // Moves the world position from where it is through the waypoints, at an even speed.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear) {
            Func<float, Vector3> at = null;
            return new Tweener(target, duration, () => at = BuildPath(target.position, path, pathType), e => target.position = at(e));
        }

        // The Blendable tweens add their change to the current value, so several on one target combine.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration) {
            Vector3 done = Vector3.zero;
            return new Tweener(target, duration, null, e => {
                Vector3 v = e == 1f ? byValue : byValue * e;
                target.localPosition += v - done;
                done = v;
            });
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration) {
            Vector3 done = Vector3.zero;
            return new Tweener(target, duration, null, e => {
                Vector3 v = e == 1f ? byValue : byValue * e;
                target.localScale += v - done;
                done = v;
            });
        }

        // Rotates by the given euler angles in world space; the full amount whatever the mode.
        public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast) {
            Vector3 done = Vector3.zero;
            return new Tweener(target, duration, null, e => {
                Vector3 v = e == 1f ? byValue : byValue * e;
                target.rotation = Quaternion.Euler(v - done) * target.rotation;
                done = v;
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) {
            Vector2 from = default;
            return new Tweener(target, duration, () => from = target.anchoredPosition, e => target.anchoredPosition = Lerp(from, endValue, e));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.x, e => {
                Vector2 p = target.anchoredPosition;
                p.x = Lerp(from, endValue, e);
                target.anchoredPosition = p;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.y, e => {
                Vector2 p = target.anchoredPosition;
                p.y = Lerp(from, endValue, e);
                target.anchoredPosition = p;
            });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) {
            Vector2 from = default;
            return new Tweener(target, duration, () => from = target.sizeDelta, e => target.sizeDelta = Lerp(from, endValue, e));
        }

        // Image and TextMeshProUGUI.
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) {
            Color from = default;
            return new Tweener(target, duration, () => from = target.color, e => target.color = e == 1f ? endValue : from + (endValue - from) * e);
        }

        /// <summary>
        /// Returns nothing in this stub, whereas DOTween returns the number of tweens it killed.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false) {
            DOTween.Kill(target, complete);
        }

        static float Lerp(float a, float b, float e) {
            return e == 1f ? b : a + (b - a) * e;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float e) {
            return e == 1f ? b : a + (b - a) * e;
        }

        static Vector2 Lerp(Vector2 a, Vector2 b, float e) {
            return e == 1f ? b : a + (b - a) * e;
        }

        // Fast takes the short way round on each axis; FastBeyond360 turns the whole difference.
        static Vector3 AngleDelta(Vector3 from, Vector3 to, RotateMode mode) {
            Vector3 d = to - from;
            if (mode == RotateMode.FastBeyond360) return d;
            return new Vector3(Short(d.x), Short(d.y), Short(d.z));
        }

        static float Short(float angle) {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            if (angle < -180f) angle += 360f;
            return angle;
        }

        // The path from the start through the waypoints as a polyline, walked by distance.
        static Func<float, Vector3> BuildPath(Vector3 start, Vector3[] waypoints, PathType type) {
            List<Vector3> nodes = new List<Vector3> { start };
            nodes.AddRange(waypoints);
            List<Vector3> points = new List<Vector3> { start };
            for (int i = 0; i < nodes.Count - 1; i++) {
                if (type == PathType.CatmullRom) {
                    Vector3 p0 = nodes[Math.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Math.Min(i + 2, nodes.Count - 1)];
                    for (int k = 1; k < PathSteps; k++) points.Add(CatmullRom(p0, p1, p2, p3, k / (float)PathSteps));
                }
                points.Add(nodes[i + 1]);
            }
            int last = points.Count - 1;
            float[] dist = new float[points.Count];
            for (int i = 1; i <= last; i++) dist[i] = dist[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            return e => {
                if (e >= 1f || last == 0) return points[last];
                float d = dist[last] * Mathf.Clamp01(e);
                int i = 1;
                while (i < last && dist[i] < d) i++;
                float seg = dist[i] - dist[i - 1];
                return seg > 0f ? points[i - 1] + (points[i] - points[i - 1]) * ((d - dist[i - 1]) / seg) : points[i];
            };
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
