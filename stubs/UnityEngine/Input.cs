// Stand-in for the Unity engine: Input (keys pressed through EngineHost.PressKey, the touch of each
// EngineHost.Tap), Touch, KeyCode and the on-screen keyboard.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input {
        static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> _down = new HashSet<KeyCode>();
        static List<Touch> _touched = new List<Touch>();
        static List<Touch> _touches = new List<Touch>();

        public static int touchCount { get { return _touches.Count; } }
        public static Touch GetTouch(int index) {
            if (index < 0 || index >= _touches.Count) throw new ArgumentException("Index out of bounds.");
            return _touches[index];
        }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKey(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        internal static void Press(KeyCode key) { _pressed.Add(key); }
        // A touch seen during the next frame.
        internal static void AddTouch(Touch touch) { _touched.Add(touch); }
        internal static void BeginFrame() {
            _down = _pressed;
            _pressed = new HashSet<KeyCode>();
            _touches = _touched;
            _touched = new List<Touch>();
        }
        internal static void EndFrame() {
            _down.Clear();
            _touches.Clear();
        }
        internal static void Reset() {
            _pressed.Clear();
            _down.Clear();
            _touched.Clear();
            _touches.Clear();
        }
    }

    public enum TouchScreenKeyboardType {
        Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, Social, Search
    }

    // Holds the text being typed; a test finishes the typing by setting status (Done or Canceled).
    public class TouchScreenKeyboard {
        public enum Status { Visible, Done, Canceled, LostFocus }

        public static bool isSupported { get { return true; } }
        public static bool hideInput { get; set; }
        public static bool visible { get; private set; }

        Status _status = Status.Visible;

        public string text { get; set; }
        public TouchScreenKeyboardType type { get; private set; }
        public Status status {
            get { return _status; }
            set { _status = value; if (value != Status.Visible) visible = false; }
        }
        public bool active {
            get { return _status == Status.Visible; }
            set { if (!value && _status == Status.Visible) status = Status.LostFocus; }
        }
        public bool done { get { return _status != Status.Visible; } }
        public bool wasCanceled { get { return _status == Status.Canceled; } }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
                bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "") {
            visible = true;
            return new TouchScreenKeyboard { text = text ?? "", type = keyboardType };
        }
    }
}
