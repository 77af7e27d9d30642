using System;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

// ======================================== //
// SyneVo Daily Bonus Timer (DailyBonusTimer.cs)
// -------------------------------------------
// Countdown timer initiated with the call retrieved
// from our Server to inform us how long until the
// user's bonus will be available for collection
// after the initial claim occures when the Lobby
// Scene is initialized.
// ======================================== //

public class DailyBonusTimer : MonoBehaviour
{ // DailyBonusTimer CLASS

    // ======================================== //
    // STATIC FIELDS
    // ======================================== //

    // Timer has a delegate so other objects can subcribe to a tick-callback
    public static Action<int> OnTimerTick;

    // Timer has a delegate so other objects can subcribe to a start-callback
    public static Action OnTimerStart;

    // Timer has a delegate so other objects can subcribe to a complete-callback
    public static Action OnTimerComplete;

    // Delta is the amount of elasped time relative to the time of init
    private static int delta;

    // TimeRemaining is the time remaining after the init call is made
    private static float _timeRemaining;

    // HasDailyBonus is a flag to tell us if the bonus is available
    private static bool _hasDailyBonus;

    // ======================================== //
    public static int Delta
    { // Delta PROPERTY
        get { return delta; }
        set
        { // set Delta
            // Ticks are raised only when the whole-second value changes and is not negative, so
            // listeners get at most one call per second and never a negative count.
            if(delta != value && value >= 0)
            { // IF: Delta CHANGED AND NOT NEGATIVE
                delta = value;
                CallUpdate(delta);
            }
        } // END: set Delta
    } // END Delta PROPERTY
    // ======================================== //

    public static void CallUpdate(int i)
    { // CallUpdate METHOD
		if (OnTimerTick != null) {
			OnTimerTick(i);
		}
    } // END CallUpdate METHOD

    // ======================================== //
    public static float TimeRemaining
    { // TimeRemaining PROPERTY
        get { return _timeRemaining; }
        set { _timeRemaining = value; }
    } // END TimeRemaining PROPERTY
    // ======================================== //

    // ======================================== //
    public static bool HasDailyBonus
    { // HasDailyBonus PROPERTY
        get { return _hasDailyBonus; }
        set {
            _hasDailyBonus = value;
            Log("HasDaily Bonus: "+_hasDailyBonus);
		}
    } // END HasDailyBonus PROPERTY

    // ======================================== //
    // PRIVATE (Only) NON-STATIC METHODS
    // ======================================== //

    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The countdown is static state, so only one timer runs at a time and every
        // DailyBonusTimer instance decrements it in Update.
        if(Running)
        { // IF: IS RUNNING
            TimeRemaining -= Time.deltaTime;
            // FloorToInt of remaining seconds, e.g. 4.7 gives 4, so the count reaches zero while
            // up to a second remains.
            Delta = Mathf.FloorToInt(TimeRemaining);

            // Tested on the remaining time: a negative value never reaches delta, so when time jumps
            // past zero between frames delta keeps its last positive value.
            if(TimeRemaining < 1)
            { // IF: UNDER ONE SECOND LEFT
                Delta = 0;
                StopCountdown();
            } // END: IF UNDER ONE SECOND LEFT
        } // END: IF IS RUNNING
    }

    public static void CallComplete()
    {
        Log("CallComplete... ");
		if (OnTimerComplete != null) {
			OnTimerComplete();
		}
    }

    // ======================================== //
    // PUBLIC (Only) STATIC METHODS
    // ======================================== //

    // ======================================== //
    public static bool Running = false;
    public static void StartCountdown(float time)
    { // StartCountdown (FLOAT) METHOD
        // A second start while running is ignored; the countdown must be stopped before it can
        // restart with a new time.
        if(Running == true){ // IF: Already Running
            return;
        } // END: IF Already Running

        Log("StartCountdown... "+time);
        Running = true;
        // The incoming time is in milliseconds, e.g. 90000 becomes 90 seconds.
        TimeRemaining = (time/1000f);
        CallStart();
    } // END StartCountdown (FLOAT) METHOD
    // ======================================== //

    // ======================================== //
    public static void StopCountdown()
    { // StopCountdown METHOD
        Log("StartCountdown... ");
        // Running is cleared before the complete callback, so a listener may start a new countdown
        // from inside it.
        Running = false;
        CallComplete();
    } // END StopCountdown METHOD
    // ======================================== //

    // ======================================== //
    private static void Log(object s) {
        Util.Log("Daily Bonus Timer: "+s);
    }

    public static void CallStart()
    { // CallStart METHOD
        Log("CallStart... ");
		if (OnTimerStart != null) {
			OnTimerStart();
		}
    } // END CallStart METHOD
} // END DailyBonusTimer CLASS
