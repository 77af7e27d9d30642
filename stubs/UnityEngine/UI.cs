// Stand-in for the Unity engine: UI components (UnityEngine.UI). They hold their values and fire their
// events; nothing is drawn and there is no layout engine: sizes are what is set.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [Serializable]
    public class RectOffset {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }
}

namespace UnityEngine.UI {
    public abstract class Graphic : UIBehaviour {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        public virtual void SetAllDirty() { }
        public virtual void SetNativeSize() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }

        // Rough size of a text without a font: half the font size a character, 1.2 times it a line.
        internal static Vector2 EstimateSize(string text, float fontSize, bool richText) {
            if (string.IsNullOrEmpty(text)) return Vector2.zero;
            if (richText) text = Regex.Replace(text, "<[^>]*>", "");
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize * 1.2f);
        }
    }

    public abstract class MaskableGraphic : Graphic {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public bool fillClockwise = true;
        public int fillOrigin;
        public bool preserveAspect;
        float _fillAmount = 1f;

        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }

        public override void SetNativeSize() {
            if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
        public bool supportRichText = true;

        public float preferredWidth { get { return EstimateSize(text, fontSize, supportRichText).x; } }
        public float preferredHeight { get { return EstimateSize(text, fontSize, supportRichText).y; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler {
        public bool interactable = true;
        public Graphic targetGraphic;

        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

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
            if (IsInteractable() && eventData.currentEventSystem != null) eventData.currentEventSystem.SetSelectedGameObject(gameObject, eventData);
        }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData) {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }

        void Press() {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        ToggleGroup _group;
        bool _isOn;

        public ToggleGroup group {
            get { return _group; }
            set {
                if (_group != null) _group.UnregisterToggle(this);
                _group = value;
                if (_group != null) {
                    _group.RegisterToggle(this);
                    if (_isOn) _group.NotifyToggleOn(this);
                }
            }
        }

        public bool isOn { get { return _isOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool sendCallback) {
            if (_isOn == value) return;
            _isOn = value;
            if (_group != null && IsActive()) {
                if (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff)) {
                    _isOn = true;
                    _group.NotifyToggleOn(this, sendCallback);
                }
            }
            if (graphic != null) graphic.enabled = _isOn;
            if (sendCallback) onValueChanged.Invoke(_isOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData) {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour {
        public bool allowSwitchOff;
        readonly List<Toggle> _toggles = new List<Toggle>();

        public void RegisterToggle(Toggle toggle) { if (!_toggles.Contains(toggle)) _toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { _toggles.Remove(toggle); }

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true) {
            foreach (Toggle t in _toggles.ToArray()) {
                if (t == toggle) continue;
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            }
        }

        public bool AnyTogglesOn() { return _toggles.Exists(t => t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return _toggles.FindAll(t => t.isOn); }
        public Toggle GetFirstActiveToggle() { return _toggles.Find(t => t.isOn); }
        public void SetAllTogglesOff(bool sendCallback = true) {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in _toggles.ToArray()) {
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            }
            allowSwitchOff = old;
        }
    }

    public class InputField : Selectable {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public Text textComponent;
        public Graphic placeholder;
        public LineType lineType;
        public TouchScreenKeyboardType keyboardType;
        public bool readOnly;
        public bool shouldHideMobileInput;
        int _characterLimit;
        string _text = "";
        bool _focused;

        public int characterLimit {
            get { return _characterLimit; }
            set { _characterLimit = Math.Max(0, value); text = _text; }
        }
        public bool isFocused { get { return _focused; } }
        public bool multiLine { get { return lineType != LineType.SingleLine; } }

        public string text { get { return _text; } set { SetText(value, true); } }
        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        void SetText(string value, bool sendCallback) {
            value = value ?? "";
            if (lineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\r", "");
            if (_characterLimit > 0 && value.Length > _characterLimit) value = value.Substring(0, _characterLimit);
            if (value == _text) return;
            _text = value;
            if (textComponent != null) textComponent.text = value;
            if (sendCallback) onValueChanged.Invoke(value);
        }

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
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        public Text captionText;
        public Image captionImage;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int _value;

        public int value { get { return _value; } set { Set(value, true); } }
        public void SetValueWithoutNotify(int input) { Set(input, false); }

        void Set(int input, bool sendCallback) {
            if (options.Count == 0) return;
            input = Mathf.Clamp(input, 0, options.Count - 1);
            if (input == _value) return;
            _value = input;
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(_value);
        }

        public void RefreshShownValue() {
            OptionData data = options.Count > 0 ? options[Mathf.Clamp(_value, 0, options.Count - 1)] : null;
            if (captionText != null) captionText.text = data != null && data.text != null ? data.text : "";
            if (captionImage != null) captionImage.sprite = data?.image;
        }

        public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
        public void AddOptions(List<string> list) { foreach (string s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> list) { foreach (Sprite s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); _value = 0; RefreshShownValue(); }

        public void Show() { }
        public void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) Show(); }
    }

    public class Slider : Selectable {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public RectTransform fillRect;
        public RectTransform handleRect;
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float _value;

        public float value { get { return _value; } set { Set(value, true); } }
        public float normalizedValue {
            get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, _value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
        public void SetValueWithoutNotify(float input) { Set(input, false); }

        void Set(float input, bool sendCallback) {
            float v = Mathf.Clamp(input, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
            if (wholeNumbers) v = Mathf.Round(v);
            if (v == _value) return;
            _value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        public ScrollEvent onValueChanged = new ScrollEvent();
        public RectTransform handleRect;
        public int numberOfSteps;
        float _value;
        float _size = 0.2f;

        public float size { get { return _size; } set { _size = Mathf.Clamp01(value); } }
        public float value {
            get { return numberOfSteps > 1 ? Mathf.Round(_value * (numberOfSteps - 1)) / (numberOfSteps - 1) : _value; }
            set { Set(value, true); }
        }
        public void SetValueWithoutNotify(float input) { Set(input, false); }

        void Set(float input, bool sendCallback) {
            float v = Mathf.Clamp01(input);
            if (v == _value) return;
            _value = v;
            if (sendCallback) onValueChanged.Invoke(value);
        }
    }

    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        public float scrollSensitivity = 1f;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Vector2 velocity;
        Vector2 _normalized = new Vector2(0f, 1f);

        public float horizontalNormalizedPosition { get { return _normalized.x; } set { SetNormalized(0, value); } }
        public float verticalNormalizedPosition { get { return _normalized.y; } set { SetNormalized(1, value); } }
        public Vector2 normalizedPosition {
            get { return _normalized; }
            set { SetNormalized(0, value.x); SetNormalized(1, value.y); }
        }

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
            Scrollbar bar = axis == 0 ? horizontalScrollbar : verticalScrollbar;
            if (bar != null) bar.value = value;
            onValueChanged.Invoke(_normalized);
        }

        public void StopMovement() { velocity = Vector2.zero; }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) {
            if (content == null) return;
            Vector2 d = eventData.delta;
            if (!horizontal) d.x = 0f;
            if (!vertical) d.y = 0f;
            content.anchoredPosition += d;
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
    }

    public class LayoutElement : UIBehaviour {
        public bool ignoreLayout;
        public float minWidth = -1f;
        public float minHeight = -1f;
        public float preferredWidth = -1f;
        public float preferredHeight = -1f;
        public float flexibleWidth = -1f;
        public float flexibleHeight = -1f;
        public int layoutPriority = 1;
    }

    public abstract class LayoutGroup : UIBehaviour {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
        public float spacing;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;
        public bool childControlWidth = true;
        public bool childControlHeight = true;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public Corner startCorner;
        public Axis startAxis;
        public Constraint constraint;
        public int constraintCount = 2;
    }

    public class ContentSizeFitter : UIBehaviour {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        public FitMode horizontalFit;
        public FitMode verticalFit;
    }
}
