// Stand-in for the Unity engine: GameObject, Component and Behaviour (components, hierarchy search, active state, tags).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> _components = new List<Component>();
        internal RectTransform _transform;
        internal bool _activeSelf = true;
        internal bool _asset;   // a prefab or part of one: no lifecycle, not found by Find*
        internal bool _kept;    // DontDestroyOnLoad on this root
        internal int _fillDepth; // levels below a component whose serialized fields made it

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) {
            this.name = name;
            _transform = new RectTransform();
            _transform._gameObject = this;
            _components.Add(_transform);
            EngineHost.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy {
            get { return _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (_activeSelf == value) return;
            bool before = activeInHierarchy;
            _activeSelf = value;
            if (before != activeInHierarchy) EngineHost.ActivationChanged(this, !before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) {
            foreach (Component c in _components) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return ToArray<T>(FindComponents(typeof(T), false, true, false)); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive) {
            List<Component> list = FindComponents(type, true, includeInactive, true);
            return list.Count > 0 ? list[0] : null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ToArray<T>(FindComponents(typeof(T), true, includeInactive, false)); }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type) {
            for (Transform t = _transform; t != null; t = t._parent) {
                if (!t._gameObject.activeInHierarchy) continue;
                Component c = t._gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        List<Component> FindComponents(Type type, bool children, bool includeInactive, bool firstOnly) {
            List<Component> list = new List<Component>();
            Collect(type, children, includeInactive, firstOnly, list);
            return list;
        }
        void Collect(Type type, bool children, bool includeInactive, bool firstOnly, List<Component> list) {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in _components) {
                if (c._destroyed || !type.IsInstanceOfType(c)) continue;
                list.Add(c);
                if (firstOnly) return;
            }
            if (!children) return;
            foreach (Transform child in _transform._children) {
                child._gameObject.Collect(type, true, includeInactive, firstOnly, list);
                if (firstOnly && list.Count > 0) return;
            }
        }
        static T[] ToArray<T>(List<Component> list) {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        // Active objects only; "a/b" matches an object b whose parent is a ("/a/b": a is a root).
        public static GameObject Find(string name) {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in EngineHost.LiveObjects()) {
                if (!go.activeInHierarchy) continue;
                Transform t = go._transform;
                bool match = true;
                for (int i = parts.Length - 1; i >= (rooted ? 1 : 0); i--) {
                    if (t == null || t.name != parts[i]) { match = false; break; }
                    t = t._parent;
                }
                if (match && (!rooted || t == null)) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            // A tag that is not defined simply matches nothing here, so the result is null. Unity
            // throws for a tag that is not defined.
            foreach (GameObject go in EngineHost.LiveObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object {
        internal GameObject _gameObject;
        internal bool _awoken;        // Awake called
        internal bool _enableCalled;  // OnEnable called, OnDisable owed
        internal bool _started;       // Start called

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?._transform; } }
        public override string name {
            get { return _gameObject != null ? _gameObject.name : base.name; }
            set { if (_gameObject != null) _gameObject.name = value; else base.name = value; }
        }

        public bool CompareTag(string tag) { return _gameObject.tag == tag; }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component {
        bool _enabled = true;

        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                EngineHost.EnabledChanged(this);
            }
        }
        internal void SetEnabledQuietly(bool value) { _enabled = value; }
        public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy && _awoken; } }
    }
}
