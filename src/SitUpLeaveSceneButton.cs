using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's stand-up / leave button. TableManager enables it and moves it for guests;
/// ResetPosition puts it back where the scene placed it.
/// </summary>
[RequireComponent(typeof(Button))]
public class SitUpLeaveSceneButton : MonoBehaviour {

    private Button _buttonComponent;
    private RectTransform _rectTransform;
    private Vector2 _startPosition;

    public Button ButtonComponent {
        get {
            if ( _buttonComponent == null ) {
                _buttonComponent = GetComponent<Button> ();
            }
            return _buttonComponent;
        }
    }

    public RectTransform RectTransform {
        get {
            if ( _rectTransform == null ) {
                _rectTransform = GetComponent<RectTransform> ();
            }
            return _rectTransform;
        }
    }

    private void Awake () {
        // Stored before anything moves the button, so it is the position from the scene.
        _startPosition = RectTransform.anchoredPosition;
    }

    public void ResetPosition () {
        RectTransform.anchoredPosition = _startPosition;
    }
}
