using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The timed (blitz) offer: an OfferView that counts its model's TimeRemaining seconds down and
/// raises OnTimerComplete at zero.
/// </summary>
public class OfferBlitzView : OfferView
{
    public TextMeshProUGUI TimerDisplay;

    public event Action OnTimerComplete;

    private bool _running;
    private float _endTime;

    /// <summary>
    /// Counts from the model's TimeRemaining as it is now; a missing or unreadable time ends at
    /// once.
    /// </summary>
    public void StartCountdown()
    {
        float _seconds = 0f;
        if (DataModel != null) float.TryParse(DataModel.TimeRemaining, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _seconds);
        _endTime = Time.time + _seconds;
        _running = true;
        ShowTime(_seconds);
    }

    public void StopCountdown()
    {
        _running = false;
    }

    /// <summary>
    /// The end is a fixed time, so the count is right again after the view was hidden.
    /// </summary>
    void Update()
    {
        if (!_running) return;

        float _remaining = _endTime - Time.time;
        ShowTime(_remaining);
        if (_remaining <= 0f)
        {
            _running = false;
            if (OnTimerComplete != null) OnTimerComplete();
        }
    }

    /// <summary>
    /// Hours, minutes and seconds, e.g. 3725 seconds give "01:02:05".
    /// </summary>
    void ShowTime(float seconds)
    {
        int _total = Mathf.Max(0, (int)Mathf.Ceil(seconds));
        TimerDisplay.text = Util.AddZeroIfSmallerThanTen(_total / 3600) + ":" + Util.AddZeroIfSmallerThanTen(_total / 60 % 60) + ":" + Util.AddZeroIfSmallerThanTen(_total % 60);
    }
}
