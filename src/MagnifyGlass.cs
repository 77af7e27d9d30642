using UnityEngine;

/// <summary>
/// A second camera that shows the board enlarged while a piece is dragged; BoardRow turns it off
/// on drop through TOGGLE_MAGNIFYING_GLASS.
/// </summary>
public class MagnifyGlass : MonoBehaviour {
    public Camera MagnifyCamera;

    /// <summary>
    /// The glass starts off.
    /// </summary>
    private void Awake() {
        ToggleCamera(false);
    }

    public bool IsActive {
        get { return MagnifyCamera != null && MagnifyCamera.gameObject.activeSelf; }
    }

    public void ToggleCamera(bool active) {
        if (active) {
            Util.ShowObject(MagnifyCamera.gameObject);
        }
        else {
            Util.HideObject(MagnifyCamera.gameObject);
        }
    }
}
