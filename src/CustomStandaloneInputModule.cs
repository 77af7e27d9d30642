using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The event system's input module, opened up so FrameRateManager can read the pointer data of a
/// touch.
/// </summary>
public class CustomStandaloneInputModule : StandaloneInputModule {
    public PointerEventData GetTouchPointerData(Touch touch) {
        bool pressed;
        bool released;
        return GetTouchPointerEventData(touch, out pressed, out released);
    }
}
