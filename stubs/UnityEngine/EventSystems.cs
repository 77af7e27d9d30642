// Stand-in for the Unity engine: the UI event system (handler interfaces, event data, EventSystem,
// ExecuteEvents, input modules). Pointer events come from EngineHost.Tap and EngineHost.Drag.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class UIBehaviour : MonoBehaviour {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData {
        public BaseEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }

        public EventSystem currentEventSystem { get; private set; }
    }

    public struct RaycastResult {
        public GameObject gameObject;
        public int index;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        public override string ToString() { return "Name: " + gameObject; }
    }

    public class PointerEventData : BaseEventData {
        /// <summary>
        /// Only Left is defined here; Unity's InputButton also has Right and Middle.
        /// </summary>
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }

        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
    }

    public class EventSystem : UIBehaviour {
        static EventSystem _current;
        GameObject _selected;

        public static EventSystem current {
            get {
                // When the cached system is null or inactive, this stub searches the scene for
                // another one. Unity instead returns the first enabled EventSystem from its own
                // list and never searches.
                if (_current == null || !_current.isActiveAndEnabled) _current = FindObjectOfType<EventSystem>();
                return _current;
            }
            set { _current = value; }
        }

        public bool alreadySelecting { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) {
            // A reentrant call returns silently here. Unity also refuses to select while already
            // selecting, but it logs an error first.
            if (alreadySelecting || selected == _selected) return;
            alreadySelecting = true;
            try {
                ExecuteEvents.Execute<IDeselectHandler>(_selected, pointer, (h, d) => h.OnDeselect(d));
                _selected = selected;
                ExecuteEvents.Execute<ISelectHandler>(_selected, pointer, (h, d) => h.OnSelect(d));
            } finally {
                alreadySelecting = false;
            }
        }

        // The objects under the pointer during EngineHost.Tap/Drag: the target and its ancestors, front first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
            raycastResults.Clear();
            if (EngineHost.PointerTargets == null) return;
            int i = 0;
            foreach (GameObject go in EngineHost.PointerTargets)
                if (go != null && go.activeInHierarchy)
                    raycastResults.Add(new RaycastResult { gameObject = go, index = i++, screenPosition = eventData.position, worldPosition = go.transform.position });
        }
    }

    public static class ExecuteEvents {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        static bool Handles<T>(Component c) { return c is T && (!(c is Behaviour b) || b.isActiveAndEnabled); }

        // Calls every active, enabled handler of T on the object; exceptions are logged, as Unity does.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
            if (target == null) return false;
            bool handled = false;
            foreach (Component c in target.GetComponents<Component>()) {
                if (!Handles<T>(c)) continue;
                handled = true;
                try {
                    functor((T)(object)c, eventData);
                } catch (Exception e) {
                    EngineHost.Report(e, c);
                }
            }
            return handled;
        }

        // The first object up the hierarchy that handles T gets the event; returns it.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
            GameObject handler = GetEventHandler<T>(root);
            if (handler == null) return null;
            Execute(handler, eventData, callbackFunction);
            return handler;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler {
            if (root == null) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler {
            foreach (Component c in go.GetComponents<Component>()) if (Handles<T>(c)) return true;
            return false;
        }
    }

    public abstract class BaseInputModule : UIBehaviour {
        protected EventSystem eventSystem { get { return EventSystem.current; } }
    }

    public abstract class PointerInputModule : BaseInputModule {
        protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

        protected bool GetPointerData(int id, out PointerEventData data, bool create) {
            if (!m_PointerData.TryGetValue(id, out data) && create) {
                data = new PointerEventData(eventSystem) { pointerId = id };
                m_PointerData.Add(id, data);
                return true;
            }
            return false;
        }

        // The pointer data of a touch: press and release from its phase, position and delta from the touch;
        // a press records its time as the click time, as the module's press handling does.
        protected PointerEventData GetTouchPointerEventData(Touch input, out bool pressed, out bool released) {
            bool created = GetPointerData(input.fingerId, out PointerEventData data, true);
            pressed = created || input.phase == TouchPhase.Began;
            released = input.phase == TouchPhase.Canceled || input.phase == TouchPhase.Ended;
            data.delta = pressed ? Vector2.zero : input.position - data.position;
            data.position = input.position;
            data.button = PointerEventData.InputButton.Left;
            if (pressed) {
                data.pressPosition = input.position;
                data.clickTime = Time.unscaledTime;
            }
            List<RaycastResult> hits = new List<RaycastResult>();
            if (eventSystem != null) eventSystem.RaycastAll(data, hits);
            // A canceled touch still raycasts here and keeps the first hit. Unity's module gives a
            // canceled touch an empty raycast result instead.
            data.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : default(RaycastResult);
            return data;
        }
    }

    /// <summary>
    /// The body is empty, so this module reads no input of its own. Unity's module polls mouse,
    /// touch and navigation input every frame and sends the pointer and selection events itself.
    /// </summary>
    public class StandaloneInputModule : PointerInputModule { }
}
