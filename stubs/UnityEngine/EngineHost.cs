// Stand-in for the Unity engine: EngineHost, the "player" that the start and the tests drive (frame loop,
// lifecycle calls by Unity's method names, destroys, scene switches, pointer events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class EngineHost {
        /// <summary>
        /// Every Frame advances time by this fixed step, so Time.deltaTime never follows real time
        /// as Unity's does; at 0.05, twenty frames make one second of unscaled time.
        /// </summary>
        public static float FrameStep = 0.05f;
        public static string DataPath = Path.Combine(Path.GetTempPath(), "engine-data-" + Environment.ProcessId);
        public static string WebRoot;
        public static readonly List<string> ResourceFolders = new List<string>();
        public static string Version = "1.0";
        public static bool LogToConsole = true;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<KeyValuePair<string, Dictionary<string, string>>> WebPosts = new List<KeyValuePair<string, Dictionary<string, string>>>();
        public static event Action OnFrame;
        public static bool QuitRequested;

        static readonly List<GameObject> _live = new List<GameObject>();
        static readonly List<GameObject> _prefabs = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> _pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> _methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static List<Component> _toWake = new List<Component>();
        static int _hold;
        static string _pendingScene;
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> SceneLoads = new List<AsyncOperation>();
        internal static List<GameObject> PointerTargets;
        internal static string ActiveScene = "";
        internal static bool InFrame, InEndOfFrame;

        public static void RegisterScene(string name, Action build) { _scenes[name] = build; }
        public static void RegisterAsset(string name, Object asset) { Assets[name] = asset; }

        public static GameObject Prefab(string name) {
            GameObject go = new GameObject(name);
            MakeAsset(go);
            _prefabs.Add(go);
            return go;
        }

        public static void Frame() {
            InFrame = true;
            try {
                Time.Advance(FrameStep);
                Input.BeginFrame();
                List<Behaviour> list = LiveBehaviours();
                foreach (Behaviour b in list) {
                    if (b._started || !b.isActiveAndEnabled) continue;
                    b._started = true;
                    if (Call(b, "Start") is IEnumerator routine && b is MonoBehaviour mb && mb.isActiveAndEnabled) mb.StartCoroutine(routine);
                }
                foreach (Behaviour b in list) if (b._started && b.isActiveAndEnabled) Call(b, "Update");
                foreach (Coroutine c in Coroutines.ToArray()) if (c.Ready(false)) c.Step();
                foreach (Behaviour b in list) if (b._started && b.isActiveAndEnabled) Call(b, "LateUpdate");
                if (OnFrame != null)
                    foreach (Action handler in OnFrame.GetInvocationList()) {
                        try {
                            handler();
                        } catch (Exception e) {
                            Report(e, null);
                        }
                    }
                InEndOfFrame = true;
                foreach (Coroutine c in Coroutines.ToArray()) if (c.Ready(true)) c.Step();
                InEndOfFrame = false;
                for (int i = 0; i < _pendingDestroy.Count; i++) {
                    KeyValuePair<Object, float> p = _pendingDestroy[i];
                    if (p.Value > Time.time) continue;
                    _pendingDestroy.RemoveAt(i--);
                    DestroyNow(p.Key);
                }
                foreach (AsyncOperation op in SceneLoads.ToArray()) {
                    // Loading progress rises by a fixed 0.3 a frame up to 0.9 rather than with
                    // real loading work; the scene is built on the first frame that finds 0.9
                    // reached and activation allowed.
                    if (op._progress < 0.9f || !op.allowSceneActivation) {
                        op._progress = Math.Min(0.9f, op._progress + 0.3f);
                        continue;
                    }
                    SceneLoads.Remove(op);
                    LoadSceneNow(op._scene);
                    op.Finish();
                }
                if (_pendingScene != null) {
                    string scene = _pendingScene;
                    _pendingScene = null;
                    LoadSceneNow(scene);
                }
            } finally {
                InFrame = false;
                InEndOfFrame = false;
                Input.EndFrame();
            }
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        public static bool RunUntil(Func<bool> condition, int maxFrames = 2000) {
            for (int i = 0; i < maxFrames; i++) {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        // Enter, down, up, click and exit, as a touch delivers them; Input reports the touch during the next frame.
        public static void Tap(GameObject target) {
            if (target == null || !target.activeInHierarchy) return;
            // No raycast is made: events go straight to the target and its parents, and the whole
            // tap runs within this call rather than across frames as Unity's event system delivers
            // it.
            PointerEventData data = NewPointer(target);
            Input.AddTouch(new Touch { position = data.position, tapCount = 1, phase = TouchPhase.Began });
            List<GameObject> hovered = Chain(target);
            PointerTargets = hovered;
            try {
                data.pointerEnter = target;
                foreach (GameObject go in hovered) ExecuteEvents.Execute<IPointerEnterHandler>(go, data, (h, d) => h.OnPointerEnter((PointerEventData)d));
                data.pointerPress = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown((PointerEventData)d))
                    ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
                data.rawPointerPress = target;
                ExecuteEvents.Execute<IPointerUpHandler>(data.pointerPress, data, (h, d) => h.OnPointerUp((PointerEventData)d));
                GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
                if (clickHandler != null && data.pointerPress == clickHandler && data.eligibleForClick)
                    ExecuteEvents.Execute<IPointerClickHandler>(clickHandler, data, (h, d) => h.OnPointerClick((PointerEventData)d));
                foreach (GameObject go in hovered) ExecuteEvents.Execute<IPointerExitHandler>(go, data, (h, d) => h.OnPointerExit((PointerEventData)d));
                data.pointerEnter = null;
            } finally {
                PointerTargets = null;
            }
        }

        // Press on target, begin drag and drag on its drag handler, release over dropOn (offset from its
        // centre): up, drop, end drag.
        public static void Drag(GameObject target, GameObject dropOn, Vector2 offset = default(Vector2)) {
            // Everything from press to end drag happens in this one call, with a single OnDrag, no
            // drag threshold and no OnInitializePotentialDrag; Unity calls OnDrag on each frame
            // the pointer moves once past the threshold.
            if (target == null || !target.activeInHierarchy) return;
            PointerEventData data = NewPointer(target);
            PointerTargets = Chain(target);
            try {
                data.pointerEnter = target;
                data.pointerPress = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown((PointerEventData)d))
                    ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
                data.rawPointerPress = target;
                data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
                Vector2 to = dropOn != null ? (Vector2)dropOn.transform.position + offset : data.position;
                data.delta = to - data.position;
                data.position = to;
                data.pointerCurrentRaycast = new RaycastResult { gameObject = dropOn, screenPosition = to };
                data.pointerEnter = dropOn;
                PointerTargets = dropOn != null ? Chain(dropOn) : new List<GameObject>();
                data.eligibleForClick = false;
                data.dragging = true;
                ExecuteEvents.Execute<IBeginDragHandler>(data.pointerDrag, data, (h, d) => h.OnBeginDrag((PointerEventData)d));
                ExecuteEvents.Execute<IDragHandler>(data.pointerDrag, data, (h, d) => h.OnDrag((PointerEventData)d));
                ExecuteEvents.Execute<IPointerUpHandler>(data.pointerPress, data, (h, d) => h.OnPointerUp((PointerEventData)d));
                if (dropOn != null) ExecuteEvents.ExecuteHierarchy<IDropHandler>(dropOn, data, (h, d) => h.OnDrop((PointerEventData)d));
                ExecuteEvents.Execute<IEndDragHandler>(data.pointerDrag, data, (h, d) => h.OnEndDrag((PointerEventData)d));
                data.dragging = false;
            } finally {
                PointerTargets = null;
            }
        }

        static PointerEventData NewPointer(GameObject target) {
            // The transform's position serves as the screen position with no camera conversion,
            // unlike Unity, where pointer positions are in screen pixels.
            Vector2 pos = target.transform.position;
            RaycastResult hit = new RaycastResult { gameObject = target, screenPosition = pos };
            return new PointerEventData(EventSystem.current) {
                position = pos, pressPosition = pos, button = PointerEventData.InputButton.Left, clickCount = 1,
                clickTime = Time.unscaledTime, eligibleForClick = true, pointerCurrentRaycast = hit, pointerPressRaycast = hit
            };
        }

        static List<GameObject> Chain(GameObject go) {
            List<GameObject> list = new List<GameObject>();
            for (Transform t = go.transform; t != null; t = t.parent) list.Add(t.gameObject);
            return list;
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void Pause(bool paused) {
            foreach (Behaviour b in LiveBehaviours()) if (!b._destroyed) Call(b, "OnApplicationPause", paused);
        }

        public static void Quit() {
            // Only OnApplicationQuit runs and prefs are saved; objects are not destroyed, so no
            // OnDisable or OnDestroy follows, unlike Unity quitting the player.
            foreach (Behaviour b in LiveBehaviours()) if (!b._destroyed) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static void Reset() {
            // OnDestroy handlers may make new objects: destroy until none is left.
            for (int pass = 0; pass < 10 && _live.Count + _prefabs.Count > 0; pass++) {
                foreach (GameObject go in _live.ToArray()) if (!go._destroyed && go._transform._parent == null) DestroyNow(go);
                foreach (GameObject go in _prefabs.ToArray()) DestroyNow(go);
            }
            _live.Clear();
            _prefabs.Clear();
            _pendingDestroy.Clear();
            _scenes.Clear();
            _toWake.Clear();
            _hold = 0;
            _pendingScene = null;
            Assets.Clear();
            Coroutines.Clear();
            SceneLoads.Clear();
            PointerTargets = null;
            ActiveScene = "";
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
            RenderTexture.active = null;
            Errors.Clear();
            WebPosts.Clear();
            QuitRequested = false;
        }

        // ---- internal machinery ----

        internal static void Register(GameObject go) { _live.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return _live; }

        internal static IEnumerable<Object> FindLive(Type type, bool first) {
            List<Object> found = new List<Object>();
            foreach (GameObject go in _live) {
                if (go._destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go._components) if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
                if (first && found.Count > 0) break;
            }
            return found;
        }

        static List<Behaviour> LiveBehaviours() {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in _live)
                if (go.activeInHierarchy)
                    foreach (Component c in go._components) if (c is Behaviour b && c._awoken) list.Add(b);
            return list;
        }

        internal static void MakeAsset(GameObject go) {
            go._asset = true;
            _live.Remove(go);
            foreach (Component c in go._components)
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            foreach (Transform child in go.transform._children) MakeAsset(child._gameObject);
        }

        internal static void Hold() { _hold++; }
        internal static void EndHold() {
            if (--_hold > 0) return;
            _hold = 0;
            List<Component> list = _toWake;
            _toWake = new List<Component>();
            foreach (Component c in list)
                if (!c._destroyed && !c._awoken && !c._gameObject._asset && c._gameObject.activeInHierarchy) Wake(c);
        }
        internal static void QueueWake(Component c) { if (!c._gameObject._asset) _toWake.Add(c); }

        // Awake, then OnEnable when enabled and still active.
        static void Wake(Component c) {
            c._awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c._destroyed && !c._enableCalled && c._gameObject.activeInHierarchy) {
                c._enableCalled = true;
                Call(c, "OnEnable");
            }
        }

        internal static Component AddComponent(GameObject go, Type type) {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return go._transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                Type req = rc.m_Type0;
                if (req != null && go.GetComponent(req) == null && !req.IsAbstract) AddComponent(go, req);
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true))
                foreach (Component existing in go._components)
                    if (existing.GetType() == type && !existing._destroyed) {
                        Debug.LogWarning("The component " + type.Name + " can't be added because " + go.name + " already contains the same component.");
                        return null;
                    }
            Hold();
            try {
                Component c;
                try {
                    c = (Component)Activator.CreateInstance(type, true);
                } catch (TargetInvocationException e) {
                    Report(e, go);
                    return null;
                }
                c._gameObject = go;
                go._components.Add(c);
                QueueWake(c);
                if (!Serialization.IsStandIn(type)) Serialization.Fill(c, go._fillDepth);
                return c;
            } finally {
                EndHold();
            }
        }

        internal static void ActivationChanged(GameObject go, bool active) {
            if (go._asset) return;
            foreach (Component c in go._components.ToArray()) {
                if (c._destroyed) continue;
                if (active) {
                    if (!go.activeInHierarchy) return;
                    if (!c._awoken) {
                        if (_hold > 0) _toWake.Add(c); else Wake(c);
                    } else if (c is Behaviour b && b.enabled && !c._enableCalled) {
                        c._enableCalled = true;
                        Call(c, "OnEnable");
                    }
                } else {
                    if (c._enableCalled) {
                        c._enableCalled = false;
                        Call(c, "OnDisable");
                    }
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
                if (child._gameObject._activeSelf && !child._destroyed) ActivationChanged(child._gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b) {
            GameObject go = b._gameObject;
            if (b._destroyed || go == null || go._asset || !b._awoken || !go.activeInHierarchy) return;
            if (b.enabled && !b._enableCalled) {
                b._enableCalled = true;
                Call(b, "OnEnable");
            } else if (!b.enabled && b._enableCalled) {
                b._enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) {
            if (obj == null) return;
            // Outside a frame, such as from the host between frames, a destroy with no delay
            // happens at once; Unity always waits until after the current update loop.
            if (t > 0f) _pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (InFrame) _pendingDestroy.Add(new KeyValuePair<Object, float>(obj, 0f));
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj) {
            if (obj == null) return;
            if (obj is GameObject go) {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g._components.ToArray())
                        if (c._awoken && !c._destroyed && !g._asset) Call(c, "OnDestroy");
                foreach (GameObject g in tree) {
                    foreach (Component c in g._components) {
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                        c._destroyed = true;
                    }
                    g._destroyed = true;
                    _live.Remove(g);
                }
                _prefabs.Remove(go);
                if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
            } else if (obj is Transform) {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            } else if (obj is Component c) {
                if (c._enableCalled) {
                    c._enableCalled = false;
                    Call(c, "OnDisable");
                }
                if (c._awoken && !c._gameObject._asset) Call(c, "OnDestroy");
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c._destroyed = true;
                c._gameObject._components.Remove(c);
            } else {
                if (obj is ScriptableObject) {
                    Call(obj, "OnDisable");
                    Call(obj, "OnDestroy");
                }
                obj._destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> list) {
            list.Add(go);
            foreach (Transform t in go._transform._children) Collect(t._gameObject, list);
        }

        internal static bool HasScene(string name) { return _scenes.ContainsKey(name); }

        internal static void LoadScene(string name) {
            // Outside a frame the scene is built at once; Unity's SceneManager.LoadScene completes
            // only in the next frame.
            if (InFrame) _pendingScene = name;
            else LoadSceneNow(name);
        }

        // Destroys the roots not kept, builds the scene, then wakes its objects in creation order.
        static void LoadSceneNow(string name) {
            foreach (GameObject go in _live.ToArray())
                if (!go._destroyed && go._transform._parent == null && !go._kept) DestroyNow(go);
            ActiveScene = name;
            Hold();
            try {
                _scenes[name]();
            } catch (Exception e) {
                Report(e, null);
            } finally {
                EndHold();
            }
        }

        // Calls a Unity message by name (any access, searched up the class chain); exceptions are logged
        // and recorded, as Unity does.
        internal static object Call(object target, string method, object arg = null) {
            Type type = target.GetType();
            Tuple<Type, string> key = Tuple.Create(type, method);
            if (!_methods.TryGetValue(key, out MethodInfo m)) {
                int count = method == "OnApplicationPause" ? 1 : 0;
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == method && mi.GetParameters().Length == count && !mi.IsGenericMethodDefinition) { m = mi; break; }
                _methods[key] = m;
            }
            if (m == null) return null;
            try {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            } catch (TargetInvocationException e) {
                Report(e.InnerException ?? e, target as Object);
                return null;
            }
        }

        internal static void Report(Exception e, Object context) {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Errors.Add(e);
            Debug.LogException(e, context);
        }
    }
}
