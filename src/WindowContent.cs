using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One panel of the win screen (winner or level up): the parts WinnerScreenUI animates, the
/// picture and the number shown.
/// </summary>
public class WindowContent : MonoBehaviour {

    public Image OverlayImage;
    public RectTransform MainWindowRectTr;
    public RectTransform Back_1_RectTr;
    public RectTransform Back_2_RectTr;
    public Image ProfilePicture;
    public TextMeshProUGUI PointsDisplay;

    private int _points;

    /// <summary>
    /// The number shown: the points, or on the level-up panel the new level.
    /// </summary>
    public int Points {
        get { return _points; }
        set {
            _points = value;
            PointsDisplay.text = string.Empty + _points;
        }
    }
}
