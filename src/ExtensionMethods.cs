using UnityEngine;

/// <summary>
/// Util's helpers callable as extensions. string.FromHex lives in ColorX.
/// </summary>
public static class ExtensionMethods {
    public static string NumeralCommaSplit(this int value) {
        return Util.NumeralCommaSplit(value);
    }

    public static string NumeralCommaSplit(this long value) {
        return Util.NumeralCommaSplit(value);
    }

    public static void HideObject(this GameObject gameObject) {
        Util.HideObject(gameObject);
    }

    public static void ShowObject(this GameObject gameObject) {
        Util.ShowObject(gameObject);
    }
}
