/*
 * Sends the back-button event when a press ends, either by release or by the pointer leaving the
 * button. The pressed flag allows one dispatch per press. Awake adds a PlaySoundScript to this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class BackButtonScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    bool pressed;

	void Awake()
    {
        gameObject.AddComponent<PlaySoundScript>();
	}

    void GoBack()
    {
        LocalEventDispatcher.DispatchEvent_BackButton(null);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CheckPressed();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CheckPressed();
    }

    /// <summary>
    /// Exit after a press also fires, so dragging off the button still goes back; the flag reset
    /// stops a later up from firing again.
    /// </summary>
    void CheckPressed()
    {
        if (pressed)
        {
            pressed = false;
            GoBack();
        }
    }
}
