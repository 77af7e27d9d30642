using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The experience bar: Value is the percentage of the level done, shown as the fill of FillImage.
/// </summary>
public class LevelProgressBar : MonoBehaviour
{
    public Image FillImage;

    private float _value;

    /// <summary>
    /// Kept within 0 to 100; the NaN or infinity of a zero experience goal counts as 0.
    /// </summary>
    public float Value
    {
        get { return _value; }
        set
        {
            _value = float.IsNaN(value) || float.IsInfinity(value) ? 0f : Mathf.Clamp(value, 0f, 100f);
            FillImage.fillAmount = _value / 100f;
        }
    }
}
