// Stand-in for DOTween (DG.Tweening): the tween manager, driven by the engine stand-in's frame loop, and its enums.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening {
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InOutQuint, InOutSine, InOutBack }

    public enum PathType { Linear, CatmullRom }

    public enum RotateMode { Fast, FastBeyond360 }

    public static class DOTween {
        static readonly List<Tween> _tweens = new List<Tween>();
        static bool _hooked;
        static int _frame;

        public static Sequence Sequence() {
            return new Sequence();
        }

        // Kills the running tweens (not those nested in a sequence) whose target is the given object.
        public static void Kill(object targetOrId, bool complete = false) {
            foreach (Tween t in _tweens.ToArray()) {
                if (!t.Nested && ReferenceEquals(t.Target, targetOrId)) t.Stop(complete);
            }
            _tweens.RemoveAll(t => t.Done);
        }

        internal static void Add(Tween tween) {
            if (!_hooked) {
                _hooked = true;
                EngineHost.OnFrame += Update;
            }
            DropIfReset();
            _tweens.Add(tween);
        }

        internal static void Remove(Tween tween) {
            _tweens.Remove(tween);
        }

        // The engine was reset (frame count went back): its objects are gone, so are their tweens.
        static void DropIfReset() {
            if (Time.frameCount < _frame) _tweens.Clear();
            _frame = Time.frameCount;
        }

        static void Update() {
            DropIfReset();
            float delta = Time.deltaTime;
            List<Exception> errors = null;
            foreach (Tween t in _tweens.ToArray()) {
                if (t.Nested) continue;
                try {
                    t.Goto(t.Position + delta);
                } catch (Exception e) {
                    // The other tweens still advance this frame; the error goes on to the engine after.
                    if (errors == null) errors = new List<Exception>();
                    errors.Add(e);
                }
            }
            _tweens.RemoveAll(t => t.Done);
            if (errors == null) return;
            if (errors.Count == 1) ExceptionDispatchInfo.Capture(errors[0]).Throw();
            throw new AggregateException(errors);
        }
    }

    static class EaseCurve {
        public static float Evaluate(Ease ease, float t) {
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Pow(-2f * t + 2f, 2) / 2f;
                case Ease.InOutQuint: return t < 0.5f ? 16f * Pow(t, 5) : 1f - Pow(-2f * t + 2f, 5) / 2f;
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    return t < 0.5f
                        ? Pow(2f * t, 2) * ((s + 1f) * 2f * t - s) / 2f
                        : (Pow(2f * t - 2f, 2) * ((s + 1f) * (2f * t - 2f) + s) + 2f) / 2f;
                default: return t;
            }
        }

        static float Pow(float x, int n) {
            return (float)Math.Pow(x, n);
        }
    }
}
