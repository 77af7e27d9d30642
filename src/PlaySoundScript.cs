using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the tap sound when the object it sits on is clicked.
/// </summary>
public class PlaySoundScript : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData) {
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
    }
}
