// Stand-in for TextMesh Pro (TMPro): TextMeshProUGUI holding its text and settings; sizes are estimated
// from the text length and font size (no font rendering).
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro {
    public enum TextAlignmentOptions {
        TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, Midline = 4610
    }

    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }

    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }

    public abstract class TMP_Text : MaskableGraphic {
        string _text = "";

        public float fontSize = 36f;
        public float fontSizeMin = 18f;
        public float fontSizeMax = 72f;
        public bool enableAutoSizing;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public FontStyles fontStyle;
        public bool richText = true;
        public bool enableWordWrapping = true;
        public TextOverflowModes overflowMode;

        public string text { get { return _text; } set { _text = value ?? ""; } }

        public void SetText(string sourceText) { text = sourceText; }
        public void SetText(string sourceText, float arg0) { SetText(sourceText, arg0, 0f, 0f); }
        public void SetText(string sourceText, float arg0, float arg1) { SetText(sourceText, arg0, arg1, 0f); }

        // "{0}", "{1}", "{2}" take the numbers; "{0:2}" gives two decimals.
        public void SetText(string sourceText, float arg0, float arg1, float arg2) {
            float[] args = { arg0, arg1, arg2 };
            text = Regex.Replace(sourceText ?? "", @"\{([0-2])(?::(\d+))?\}", m => {
                float v = args[m.Groups[1].Value[0] - '0'];
                return m.Groups[2].Success ? v.ToString("F" + m.Groups[2].Value, CultureInfo.InvariantCulture) : v.ToString(CultureInfo.InvariantCulture);
            });
        }

        public float preferredWidth { get { return EstimateSize(_text, fontSize, richText).x; } }
        public float preferredHeight { get { return EstimateSize(_text, fontSize, richText).y; } }
        public Vector2 GetPreferredValues() { return EstimateSize(_text, fontSize, richText); }
        public Vector2 GetPreferredValues(string text) { return EstimateSize(text, fontSize, richText); }

        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
