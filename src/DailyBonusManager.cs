using System;
using com.renredex.goxlib.messages.rummyboard;
using TMPro;
using UnityEngine;

/// <summary>
/// The lobby's daily bonus. The server's timer (MSG_DTIME, milliseconds to the next bonus) is kept
/// as a due time under DAILY_TIMER_PPREF and counted down by DailyBonusTimer; when it is due the
/// bonus is claimed on lobby init, or by tapping the DailyBonusView once the countdown ends. A claim
/// raises DAILY_BONUS_REQUEST; the reward comes back as a money bonus.
/// </summary>
[RequireComponent(typeof(DailyBonusTimer))]
public class DailyBonusManager : MonoBehaviour
{
	public DailyBonusView DailyBonusView;
	public TextMeshProUGUI TitleDisplay;
	public TextMeshProUGUI TimerDisplay;

	private bool _validUser;

	private void Awake()
	{
		DailyBonusTimer.OnTimerStart += OnTimerStart;
		DailyBonusTimer.OnTimerTick += OnTimerTick;
		DailyBonusTimer.OnTimerComplete += OnTimerComplete;
	}

	private void Start()
	{
		DailyBonusView.ButtonComponent.onClick.AddListener(Claim);
		SFSEventManager.AddEventListener(CMessageDailyTimer.COMMAND_NAME, OnDailyTimer);
	}

	private void OnDestroy()
	{
		DailyBonusTimer.OnTimerStart -= OnTimerStart;
		DailyBonusTimer.OnTimerTick -= OnTimerTick;
		DailyBonusTimer.OnTimerComplete -= OnTimerComplete;
		SFSEventManager.RemoveEventListener(CMessageDailyTimer.COMMAND_NAME, OnDailyTimer);
	}

	/// <summary>
	/// Only logged-in, non-guest users get the daily bonus; for the others it is hidden.
	/// </summary>
	public void CheckValidUser()
	{
		_validUser = LocalUserData.IsNotNull && !LocalUserData.IsGuest;
		if (_validUser)
		{
			Util.ShowObject(gameObject);
		}
		else
		{
			Util.HideObject(gameObject);
		}
	}

	/// <summary>
	/// Claims the bonus when it is due (always on the first launch), otherwise counts down the rest.
	/// </summary>
	public void CheckValidReward()
	{
		if (!_validUser)
		{
			return;
		}

		double remaining = 0;
		if (PlayerPrefs.HasKey(DataValues.DAILY_TIMER_PPREF))
		{
			remaining = (new DateTime(long.Parse(PlayerPrefs.GetString(DataValues.DAILY_TIMER_PPREF)), DateTimeKind.Utc) - DateTime.UtcNow).TotalMilliseconds;
		}

		if (remaining > 0)
		{
			RestartCountdown((float)remaining);
		}
		else
		{
			Claim();
		}
	}

	private void Claim()
	{
		Util.Log("Daily bonus claimed");
		DailyBonusTimer.HasDailyBonus = false;
		DailyBonusView.Hide();
		LocalEventDispatcher.DispatchEvent(EventManager.DAILY_BONUS_REQUEST);
	}

	private void OnDailyTimer(object arg0)
	{
		long timer = ((CMessageDailyTimer)arg0).timer;
		PlayerPrefs.SetString(DataValues.DAILY_TIMER_PPREF, DateTime.UtcNow.AddMilliseconds(timer).Ticks.ToString());
		PlayerPrefs.Save();

		if (timer > 0)
		{
			RestartCountdown(timer);
		}
		else
		{
			DailyBonusTimer.Running = false;
			OnTimerComplete();
		}
	}

	private void RestartCountdown(float milliseconds)
	{
		// StartCountdown ignores a second start while running.
		DailyBonusTimer.Running = false;
		DailyBonusTimer.StartCountdown(milliseconds);
	}

	private void OnTimerStart()
	{
		DailyBonusTimer.HasDailyBonus = false;
		DailyBonusView.Hide();
		TitleDisplay.text = DataValues.STR_HEADER_DAILY_NEXT;
	}

	private void OnTimerTick(int seconds)
	{
		TimerDisplay.text = Util.AddZeroIfSmallerThanTen(seconds / 3600) + ":" + Util.AddZeroIfSmallerThanTen(seconds / 60 % 60) + ":" + Util.AddZeroIfSmallerThanTen(seconds % 60);
	}

	private void OnTimerComplete()
	{
		DailyBonusTimer.HasDailyBonus = true;
		TitleDisplay.text = DataValues.STR_HEADER_DAILY;
		TimerDisplay.text = string.Empty;
		DailyBonusView.Show();
	}
}
