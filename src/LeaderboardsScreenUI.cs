using System;
using System.Collections;
using System.Collections.Generic;
using com.renredex.goxlib.model.rummyboard;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's leaderboards: the general and the monthly top lists from LocalUserData, each followed
/// by the user's own rows when they are not already in the top. Opening it asks the server for fresh
/// lists, which arrive through LEADERBOARDS_ON_DEMAND.
/// </summary>
public class LeaderboardsScreenUI : ScreenUI
{
	public GameObject LeaderboardEntryPrefab;

	public RectTransform GeneralContainer;
	public RectTransform MonthlyContainer;

	public Button GeneralButton;
	public Button MonthlyButton;

	private readonly List<LeaderboardEntry> _entries = new List<LeaderboardEntry>();

	protected override void Awake()
	{
		base.Awake();
		GeneralButton.onClick.AddListener(ShowGeneral);
		MonthlyButton.onClick.AddListener(ShowMonthly);
		EventManager.AddEventListener(EventManager.LEADERBOARDS_ON_DEMAND, OnLeaderboardsDemandUpdate);
	}

	public override void EnterViewport(Action completeAction = null)
	{
		base.EnterViewport(completeAction);
		ShowGeneral();
		Overlord.Instance.SendRequestLeaderboardsOnDemand();
	}

	/// <summary>
	/// Rebuilds both lists from LocalUserData.
	/// </summary>
	public void OnLeaderboardsDemandUpdate(object arg0)
	{
		for (int i = 0; i < _entries.Count; i++)
		{
			Destroy(_entries[i].gameObject);
		}
		_entries.Clear();

		Populate(GeneralContainer, LocalUserData.LeaderboardsGeneral, LocalUserData.LeaderboardsGeneralMe);
		Populate(MonthlyContainer, LocalUserData.LeaderboardsMonthly, LocalUserData.LeaderboardsMonthlyMe);
	}

	private void Populate(RectTransform container, IList top, IList me)
	{
		List<string> listed = new List<string>();
		if (top != null)
		{
			for (int i = 0; i < top.Count; i++)
			{
				AddEntry(container, (CLeaderS)top[i]);
				listed.Add(((CLeaderS)top[i]).uid);
			}
		}

		if (me != null)
		{
			for (int i = 0; i < me.Count; i++)
			{
				if (!listed.Contains(((CLeaderS)me[i]).uid))
				{
					AddEntry(container, (CLeaderS)me[i]);
				}
			}
		}
	}

	private void AddEntry(RectTransform container, CLeaderS data)
	{
		LeaderboardEntry entry = Instantiate(LeaderboardEntryPrefab).GetComponent<LeaderboardEntry>();
		entry.transform.SetParent(container);
		entry.transform.localScale = Vector3.one;
		entry.Data = data;
		_entries.Add(entry);
	}

	private void ShowGeneral()
	{
		Util.ShowObject(GeneralContainer.gameObject);
		Util.HideObject(MonthlyContainer.gameObject);
	}

	private void ShowMonthly()
	{
		Util.HideObject(GeneralContainer.gameObject);
		Util.ShowObject(MonthlyContainer.gameObject);
	}
}
