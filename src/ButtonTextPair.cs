using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button and its label, kept in separate containers (MeldOptions' images and texts), shown and
/// hidden together.
/// </summary>
public class ButtonTextPair : MonoBehaviour {

    public Button ButtonComponent;
    public TextMeshProUGUI TextComponent;

    public void Show () {
        Util.ShowObject ( ButtonComponent.gameObject );
        Util.ShowObject ( TextComponent.gameObject );
    }

    public void Hide () {
        Util.HideObject ( ButtonComponent.gameObject );
        Util.HideObject ( TextComponent.gameObject );
    }
}
