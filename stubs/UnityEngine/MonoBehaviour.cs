// Stand-in for the Unity engine: MonoBehaviour, coroutines and their yield instructions, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Only the IEnumerator and Coroutine forms of the coroutine calls are here; Unity's
    /// MonoBehaviour also has StartCoroutine and StopCoroutine by method name, plus Invoke,
    /// InvokeRepeating, CancelInvoke and IsInvoking.
    /// </summary>
    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (_gameObject != null && !_gameObject._asset && !_gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            EngineHost.Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) {
            foreach (Coroutine c in EngineHost.Coroutines.ToArray()) if (c._owner == this && c._routine == routine) c.Stop();
        }
        public void StopCoroutine(Coroutine routine) {
            if (routine != null && routine._owner == this) routine.Stop();
        }
        public void StopAllCoroutines() {
            foreach (Coroutine c in EngineHost.Coroutines.ToArray()) if (c._owner == this) c.Stop();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting { get { return !_predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction {
        readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting { get { return _predicate(); } }
    }

    // A running coroutine: a stack of enumerators (nested ones run inside) and what the top one waits on.
    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _waitingOn;
        float _resumeAt;
        int _stepFrame;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            _owner = owner;
            _routine = routine;
            _stack.Push(routine);
        }

        internal void Stop() {
            _done = true;
            _stack.Clear();
            EngineHost.Coroutines.Remove(this);
        }

        // Whether the yielded value lets it go on now; never in the frame of its last step.
        internal bool Ready(bool endOfFrame) {
            if (_done) return false;
            if (endOfFrame) return _waitingOn is WaitForEndOfFrame && _stepFrame != -Time.frameCount;
            if (_stepFrame == Time.frameCount || _waitingOn is WaitForEndOfFrame) return false;
            object w = _waitingOn;
            if (w is WaitForSeconds) return Time.time >= _resumeAt;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is Coroutine co) return co._done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Step() {
            bool endOfFrame = EngineHost.InEndOfFrame;
            while (!_done) {
                IEnumerator top = _stack.Peek();
                bool more;
                try {
                    more = top.MoveNext();
                } catch (Exception e) {
                    EngineHost.Report(e, _owner);
                    Stop();
                    return;
                }
                if (!more) {
                    _stack.Pop();
                    if (_stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator e2 && !(y is CustomYieldInstruction)) { _stack.Push(e2); continue; }
                _waitingOn = y;
                if (y is WaitForSeconds ws) _resumeAt = Time.time + ws._seconds;
                _stepFrame = endOfFrame ? -Time.frameCount : Time.frameCount;
                return;
            }
        }
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineHost.Call(so, "Awake");
            EngineHost.Call(so, "OnEnable");
            return so;
        }
    }
}
