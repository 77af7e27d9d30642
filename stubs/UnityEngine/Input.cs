// Stand-in for the Unity engine: Input (keys pressed through EngineHost.PressKey, the touch of each
// EngineHost.Tap), Touch, KeyCode and the on-screen keyboard.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Unity also has Moved and Stationary phases; this stub has only these three.
    /// </summary>
    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { Return = 13, Escape = 27, KeypadEnter = 271 }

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
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }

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

    public enum TouchScreenKeyboardType { ASCIICapable = 1 }

    // Holds the text being typed; whoever types sets done when the typing is finished.
    public class TouchScreenKeyboard {
        public string text { get; set; }
        public bool done { get; set; }

        /// <summary>
        /// Unlike Unity, which shows the device's on-screen keyboard of the given type, this stub
        /// shows nothing and ignores keyboardType; a null text becomes empty.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) {
            return new TouchScreenKeyboard { text = text ?? "" };
        }
    }
}
