// Stand-in for DOTween (DG.Tweening): Tween, Tweener, Sequence and the settings chained on them.
using System;
using System.Collections.Generic;

namespace DG.Tweening {
    public abstract class Tween {
        internal object Target;
        internal float Delay;
        internal TweenCallback StartAction, CompleteAction;
        internal bool Nested;                 // driven by a sequence, not by the manager
        internal float Position;              // time since it began playing, delay included
        bool _killed, _started, _completed;

        internal Tween() {
            DOTween.Add(this);
        }

        internal bool Done { get { return _killed || _completed; } }
        internal abstract float Duration { get; }
        internal float FullDuration { get { return Delay + Duration; } }

        internal virtual void Begin() { }
        internal abstract void Apply(float time);

        // Moves to the given time (delay included): starts after the delay, applies, completes once at the end.
        internal void Goto(float time) {
            if (Done) return;
            if (Target is UnityEngine.Object o && o == null) {
                Stop(false);
                return;
            }
            Position = Math.Min(time, FullDuration);
            if (Position < Delay) return;
            if (!_started) {
                _started = true;
                Begin();
                if (StartAction != null) StartAction();
                if (Done) return;
            }
            Apply(Position - Delay);
            if (Done || Position < FullDuration) return;
            _completed = true;
            if (CompleteAction != null) CompleteAction();
        }

        internal virtual void Stop(bool complete) {
            if (Done) return;
            if (complete) Goto(FullDuration);
            _killed = true;
        }
    }

    public sealed class Tweener : Tween {
        readonly float _duration;
        readonly Action _begin;
        readonly Action<float> _apply;
        internal Ease Ease = Ease.OutQuad;

        // begin reads the start value; apply sets the value for an eased fraction (exactly 1 at the end).
        internal Tweener(object target, float duration, Action begin, Action<float> apply) {
            Target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
        }

        internal override float Duration { get { return _duration; } }

        internal override void Begin() {
            if (_begin != null) _begin();
        }

        internal override void Apply(float time) {
            _apply(time >= _duration ? 1f : EaseCurve.Evaluate(Ease, time / _duration));
        }
    }

    // A timeline: tweens and callbacks placed at times, run in time order.
    public sealed class Sequence : Tween {
        class Item {
            public float At;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Fired;
            public float End { get { return Tween != null ? At + Tween.FullDuration : At; } }
        }

        readonly List<Item> _items = new List<Item>();
        float _intervalEnd, _lastAt, _time;

        internal Sequence() { }

        internal override float Duration {
            get {
                float d = _intervalEnd;
                foreach (Item i in _items) d = Math.Max(d, i.End);
                return d;
            }
        }

        public Sequence Append(Tween t) {
            return Insert(Duration, t);
        }

        // At the same time as the last tween, callback or interval added.
        public Sequence Join(Tween t) {
            return Insert(_lastAt, t);
        }

        public Sequence Insert(float atPosition, Tween t) {
            t.Nested = true;
            DOTween.Remove(t);
            return Add(new Item { At = atPosition, Tween = t });
        }

        public Sequence AppendCallback(TweenCallback callback) {
            return InsertCallback(Duration, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback) {
            return Add(new Item { At = atPosition, Callback = callback });
        }

        public Sequence AppendInterval(float interval) {
            _lastAt = Duration;
            _intervalEnd = _lastAt + interval;
            return this;
        }

        Sequence Add(Item item) {
            _items.Add(item);
            _lastAt = item.At;
            return this;
        }

        // Steps from one start or end time to the next, so that what ends first is done first;
        // at one time, items go in the order they were added.
        internal override void Apply(float time) {
            while (true) {
                float next = time;
                foreach (Item i in _items) {
                    if (i.At > _time && i.At < next) next = i.At;
                    if (i.End > _time && i.End < next) next = i.End;
                }
                _time = next;
                for (int n = 0; n < _items.Count; n++) {
                    if (Done) return;
                    Item i = _items[n];
                    if (next < i.At) continue;
                    if (i.Tween != null) {
                        i.Tween.Goto(next - i.At);
                    } else if (!i.Fired) {
                        i.Fired = true;
                        i.Callback();
                    }
                }
                if (next >= time) return;
            }
        }

        internal override void Stop(bool complete) {
            if (Done) return;
            base.Stop(complete);
            foreach (Item i in _items) {
                if (i.Tween != null) i.Tween.Stop(false);
            }
        }
    }

    public static class TweenExtensions {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
            t.CompleteAction = action;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween {
            t.StartAction = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween {
            t.Delay = delay;
            return t;
        }

        public static Tweener SetEase(this Tweener t, Ease ease) {
            t.Ease = ease;
            return t;
        }

        // A null tween (never started) is ignored.
        public static void Kill(this Tween t, bool complete = false) {
            if (t != null) t.Stop(complete);
        }
    }
}
