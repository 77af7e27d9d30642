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
        float seconds = 0f;
        if (DataModel != null) float.TryParse(DataModel.TimeRemaining, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds);
        _endTime = Time.time + seconds;
        _running = true;
        ShowTime(seconds);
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

        float remaining = _endTime - Time.time;
        ShowTime(remaining);
        if (remaining <= 0f)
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
        int total = Mathf.Max(0, (int)Mathf.Ceil(seconds));
        TimerDisplay.text = Util.AddZeroIfSmallerThanTen(total / 3600) + ":" + Util.AddZeroIfSmallerThanTen(total / 60 % 60) + ":" + Util.AddZeroIfSmallerThanTen(total % 60);
    }
}
