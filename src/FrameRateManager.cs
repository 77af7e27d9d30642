/*
 * Switches Unity's target frame rate between a low and a high value depending on pointer activity.
 * Update is meant to be called repeatedly with the current pointer data: a new click, movement or
 * dragging requests the high rate, and each such request restarts a countdown. Once the countdown
 * has run longer than the configured reset time, the next call drops the rate back to the low
 * value. State changes go through the CurrentFrameRateState setter, which also applies the rate to
 * the engine.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class FrameRateManager
{
    public enum FrameRateStates{MinFrameRate,MaxFrameRate}
    FrameRateStates _currentFrameRateState;

    public FrameRateManager() { }

    public FrameRateStates CurrentFrameRateState{
        get{return _currentFrameRateState;}
        // Each assignment of MaxFrameRate restarts the countdown, so steady input keeps pushing
        // the drop further out; assigning MinFrameRate leaves the countdown flag unchanged.
        set{
            _currentFrameRateState=value;
            switch (_currentFrameRateState)
            {
                case FrameRateStates.MinFrameRate:
                   SetFrameRateValue(MinFrameRate);
                    break;
                case FrameRateStates.MaxFrameRate:
                    StopAndRestartFrameRateChange();
                    SetFrameRateValue(MaxFrameRate);
                    break;
                default:
                    throw new System.Exception("Wrong FrameRate state!");
            }
        }
    }

    void StopAndRestartFrameRateChange()
    {
        startingTime = System.DateTime.Now;
        countdown = true;

    }

    void SetFrameRateValue(int frameRateValue)
    {
        // Only writes when the value differs, so repeated per-frame requests don't reassign the
        // engine setting.
        if (Application.targetFrameRate != frameRateValue)
        { 
            Application.targetFrameRate = frameRateValue;
        }
    }

    void Log(string s)
    {
        Util.Log("FrameRateManager: "+s);
    }
    Vector2 CurrentPointerPosition = Vector2.one;
    int MaxFrameRate = DataValues.MAX_FRAME_RATE;
    int MinFrameRate = DataValues.MIN_FRAME_RATE;
    /// <summary>
    /// Holds the newest clickTime seen, so each click raises the rate once rather than on every
    /// later frame.
    /// </summary>
    float lastClickTime;

    System.Collections.IEnumerator DelayEnumerator;

    bool countdown = false;

    System.DateTime startingTime;



    public void Update(PointerEventData pointerData) {
        // Expiry is checked before the null return, so the rate still drops when no pointer data
        // arrives.
        CalculateTimeRemaining();
        if (pointerData == null) {
            return;
        }
        
        var pointer = pointerData;
        bool isMoving = pointer.IsPointerMoving();
        var clickTime = pointer.clickTime;
        var isDragging = pointer.dragging;

        if (clickTime > lastClickTime) {
            lastClickTime = clickTime;
            SetFramerateState(FrameRateStates.MaxFrameRate);
        }

        if(isMoving || isDragging){ 
            SetFramerateState(FrameRateStates.MaxFrameRate);  
        }
    }

    public void CalculateTimeRemaining()
    {
        if (countdown)
        {
            // Example: with a reset time of 5 and the last max request at t=0, a call at t=5.1
            // switches to min, while a call at t=4.9 does nothing.
            if ((float)(System.DateTime.Now - startingTime).TotalSeconds > DataValues.MAX_FRAME_RATE_RESET_TIME_SECONDS)
            {
                SetFramerateState(FrameRateStates.MinFrameRate);
                startingTime = System.DateTime.Now;
                // Clearing the flag makes the switch to min happen once per expiry instead of on
                // every later call.
                countdown = false;
            }
        }
    }

    public void SetFrameRateToMax()
    {
        SetFramerateState(FrameRateStates.MaxFrameRate);
    }
    public void SetFrameRateToMin()
    {
        SetFramerateState(FrameRateStates.MinFrameRate);
    }

    void SetFramerateState(FrameRateStates toFrameRateState) { CurrentFrameRateState = toFrameRateState; }

}
