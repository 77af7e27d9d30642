// Stand-in for the Unity engine: UI components (UnityEngine.UI). They hold their values and fire their
// events; nothing is drawn and there is no layout engine: sizes are what is set.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public abstract class Graphic : UIBehaviour {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic {
        public Sprite sprite;
        float _fillAmount = 1f;

        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic {
        public string text = "";
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler {
        public bool interactable = true;

        // Interactable itself and not switched off by a CanvasGroup above it.
        public virtual bool IsInteractable() {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent) {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g == null || !g.enabled) continue;
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }

        public virtual void Select() {
            EventSystem es = EventSystem.current;
            if (es != null && !es.alreadySelecting) es.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData) {
            // This stub selects on any pointer button, while Unity's Selectable returns early on a
            // press that is not the left button.
            if (IsInteractable() && eventData.currentEventSystem != null) eventData.currentEventSystem.SetSelectedGameObject(gameObject, eventData);
        }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData) {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;

        public bool isOn {
            get { return _isOn; }
            set {
                if (_isOn == value) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    /// <summary>
    /// This stub ToggleGroup has no members and switches no toggles, unlike Unity's, which turns
    /// off the other toggles of its group when one is turned on.
    /// </summary>
    public class ToggleGroup : UIBehaviour { }

    public class InputField : Selectable {
        public enum LineType { SingleLine, MultiLineSubmit }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public Text textComponent;
        public Graphic placeholder;
        public LineType lineType;
        int _characterLimit;
        string _text = "";
        bool _focused;

        public int characterLimit {
            get { return _characterLimit; }
            set { _characterLimit = Math.Max(0, value); text = _text; }
        }

        public string text {
            get { return _text; }
            set {
                value = value ?? "";
                if (lineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\r", "");
                if (_characterLimit > 0 && value.Length > _characterLimit) value = value.Substring(0, _characterLimit);
                if (value == _text) return;
                _text = value;
                if (textComponent != null) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Focus is taken at once here. Unity's input field only sets a flag and takes focus on its
        /// next update.
        /// </summary>
        public void ActivateInputField() { if (IsActive() && IsInteractable()) _focused = true; }

        // Losing focus ends the edit: onEndEdit gets the text.
        public void DeactivateInputField() {
            if (!_focused) return;
            _focused = false;
            onEndEdit.Invoke(_text);
        }

        public override void OnSelect(BaseEventData eventData) { ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); }
    }

    public class Dropdown : Selectable, IPointerClickHandler {
        [Serializable]
        public class OptionData {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int _value;

        public int value {
            get { return _value; }
            set {
                if (options.Count == 0) return;
                value = Mathf.Clamp(value, 0, options.Count - 1);
                if (value == _value) return;
                _value = value;
                RefreshShownValue();
                onValueChanged.Invoke(_value);
            }
        }

        public void RefreshShownValue() {
            OptionData data = options.Count > 0 ? options[Mathf.Clamp(_value, 0, options.Count - 1)] : null;
            if (captionText != null) captionText.text = data != null && data.text != null ? data.text : "";
        }

        public void AddOptions(List<string> list) { foreach (string s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); _value = 0; RefreshShownValue(); }

        /// <summary>
        /// Show does nothing here, so no option list opens. Unity's Dropdown builds and shows the
        /// list of options.
        /// </summary>
        public void Show() { }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) Show(); }
    }

    public class Slider : Selectable {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float _value;

        public float value {
            get { return _value; }
            set {
                float v = Mathf.Clamp(value, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable { }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
        public enum MovementType { Elastic }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector2 _normalized = new Vector2(0f, 1f);

        public float horizontalNormalizedPosition { get { return _normalized.x; } set { SetNormalized(0, value); } }
        public float verticalNormalizedPosition { get { return _normalized.y; } set { SetNormalized(1, value); } }

        // Moves the content by the part of it hidden outside the view (sizes as set: no layout engine).
        void SetNormalized(int axis, float value) {
            if (_normalized[axis] == value) return;
            _normalized[axis] = value;
            if (content != null) {
                RectTransform view = viewport != null ? viewport : (RectTransform)transform;
                float hidden = Math.Max(0f, content.sizeDelta[axis] - view.sizeDelta[axis]);
                Vector2 p = content.anchoredPosition;
                p[axis] = axis == 0 ? -value * hidden : (1f - value) * hidden;
                content.anchoredPosition = p;
            }
            onValueChanged.Invoke(_normalized);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>
        /// Dragging here adds the pointer's raw delta to the content with no elastic limit, and the
        /// normalized positions and onValueChanged stay untouched. Unity's ScrollRect converts the
        /// drag into the content's space, resists dragging past the edges and reports the new
        /// position.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) {
            if (content == null) return;
            Vector2 d = eventData.delta;
            if (!horizontal) d.x = 0f;
            if (!vertical) d.y = 0f;
            content.anchoredPosition += d;
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class LayoutElement : UIBehaviour {
        public float preferredWidth = -1f;
        public float preferredHeight = -1f;
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
        public float spacing;

        // Places the active children in sibling order from the left (or top) edge, each by its
        // preferred size (its size when it has none), spacing apart; the other axis is left as set.
        void LateUpdate() {
            int axis = this is HorizontalLayoutGroup ? 0 : 1;
            float edge = ((RectTransform)transform).sizeDelta[axis] / 2f;
            float used = 0f;
            foreach (Transform child in transform) {
                if (!child.gameObject.activeSelf || !(child is RectTransform rect)) continue;
                LayoutElement element = child.GetComponent<LayoutElement>();
                float preferred = element == null ? -1f : axis == 0 ? element.preferredWidth : element.preferredHeight;
                float size = preferred >= 0f ? preferred : rect.sizeDelta[axis];
                Vector2 p = rect.anchoredPosition;
                p[axis] = axis == 0 ? -edge + used + size / 2f : edge - used - size / 2f;
                rect.anchoredPosition = p;
                used += size + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    /// <summary>
    /// The stub grid places no children, unlike Unity's GridLayoutGroup, which arranges them in
    /// cells of cellSize.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
    }

    /// <summary>
    /// The stub fitter never resizes its object, unlike Unity's, which sets the size to the
    /// preferred size on each axis whose fit mode asks for it.
    /// </summary>
    public class ContentSizeFitter : UIBehaviour {
        public enum FitMode { Unconstrained, PreferredSize }

        public FitMode horizontalFit;
        public FitMode verticalFit;
    }
}
