using System.Globalization;
using UnityEngine;

/// <summary>
/// Hex strings for colours, as rich-text colour tags use them: "#RRGGBB" or "#RRGGBBAA".
/// </summary>
public static class ColorX {
    public static string ToHex(Color color, bool includeAlpha) {
        string hex = "#" + ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
        if (includeAlpha) {
            hex += ToByte(color.a).ToString("X2");
        }
        return hex;
    }

    /// <summary>
    /// The leading '#' is optional; six digits give an opaque colour. Any other length or a
    /// character that is not a hex digit gives white, with an error in the log.
    /// </summary>
    public static Color FromHex(this string hex) {
        string digits = hex != null && hex.StartsWith("#") ? hex.Substring(1) : hex;
        uint value;
        if (digits == null || (digits.Length != 6 && digits.Length != 8) || !uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) {
            Util.LogError("Not a hex colour: " + hex);
            return Color.white;
        }
        if (digits.Length == 6) {
            value = (value << 8) | 0xFF;
        }
        return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
    }

    private static int ToByte(float channel) {
        return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f);
    }
}
