// Stand-in for TextMesh Pro (TMPro): TextMeshProUGUI holding its text and font size (no font rendering).
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace TMPro {
    public abstract class TMP_Text : MaskableGraphic {
        string _text = "";

        public float fontSize = 36f;

        public string text { get { return _text; } set { _text = value ?? ""; } }

        // "{0}" takes the number; "{0:2}" gives two decimals.
        public void SetText(string sourceText, float arg0) {
            text = Regex.Replace(sourceText ?? "", @"\{0(?::(\d+))?\}", m =>
                m.Groups[1].Success ? arg0.ToString("F" + m.Groups[1].Value, CultureInfo.InvariantCulture) : arg0.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
