/*
 * Shows the room list for the lobby, fills each room entry with a stake and minimum cost from
 * LocalUserData, and keeps each room's player count current. Awake subscribes to the session-start
 * and room-update events before Start has built _rooms, so both handlers check _rooms first. Start
 * then replays the session-start and lobby-display handlers to catch up. The screen slides in from
 * the left and back out to the left with DOTween, and the lobby's scroll area is shown again once
 * it has left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RektTransform;
using UnityEngine;
using UnityEngine.UI;
using com.renredex.goxlib.messages.rummyboard;
using DG.Tweening;

public class RoomsScreenUI : ScreenUI
{
	/// <summary>
	/// Only the TweenableButtons whose exact type is TweenedRoomScrollButton become room entries,
	/// kept in array order.
	/// </summary>
	public CustomScrollArea RoomsButtonScrollArea;

	public Button CloseButton;

	/// <summary>
	/// The list index is the room index used by the status dictionaries, the update messages and
	/// GetRoomWithIndex; the list is null until Start runs.
	/// </summary>
	private List<RoomEntry> _rooms;

	public Transform RoomsContainer;

	[SerializeField]
	public GameObject RoomPrefab;

	protected override void Awake()
	{
		base.Awake();
		EventManager.AddEventListener(EventManager.SESSION_START_DATA, OnCMessageSessionStart);
		EventManager.AddEventListener(EventManager.UPDATE_ROOM, OnRoomUpdate);
		// Closing slides this screen out and brings the lobby's scroll buttons back in.
		CloseButton.onClick.AddListener(delegate
		{
			ExitViewport();
			MainMenuGUI.Instance.LobbyScreen.AnimateInScrollButtons();
		});
	}

	protected override void SoundSetup()
	{
		base.SoundSetup();
		AnimateIn_SoundKey = Overlord.AudioData.RoomsScreen_AnimateIn_SoundKey;
		AnimateOut_SoundKey = Overlord.AudioData.RoomsScreen_AnimateOut_SoundKey;
	}

	/// <summary>
	/// Keys of roomsStatus are room indices; a room with no key keeps its current count, and keys
	/// past the end of the list are ignored.
	/// </summary>
	private void UpdateStatus(Dictionary<int, int> roomsStatus)
	{
		Log("UpdateStatus " + roomsStatus.Count);
		if (_rooms == null || _rooms.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < _rooms.Count; i++)
		{
			int players;
			if (roomsStatus.TryGetValue(i, out players))
			{
				_rooms[i].SetPlayers(players);
			}
		}
	}

	/// <summary>
	/// Copies the stored per-room player counts into every entry by room index, but only once both
	/// the stored status and the room list are non-empty.
	/// </summary>
	public void OnCMessageLobbyDisplay(object arg0 = null)
	{
		if (LocalUserData.RoomsStatus != null && LocalUserData.RoomsStatus.Count > 0 && _rooms != null && _rooms.Count > 0)
		{
			for (int i = 0; i < _rooms.Count; i++)
			{
				_rooms[i].SetPlayers(LocalUserData.RoomsStatus[i]);
			}
		}
	}

	private void OnRoomUpdate(object arg0)
	{
		if (_rooms != null && _rooms.Count > 0)
		{
			// The message's family field is the room index, and family_total is that room's player
			// count.
			CMessageLobbyUpdateRoom update = (CMessageLobbyUpdateRoom)arg0;
			_rooms[update.family].SetPlayers(update.family_total);
		}
	}

	private void OnCMessageSessionStart(object arg0 = null)
	{
		// Before Start has made _rooms, Start replays this.
		if (LocalUserData.RoomListStakes != null && LocalUserData.RoomListStakes.Count > 0 && _rooms != null)
		{
			Populate(LocalUserData.RoomListStakes);
		}
	}

	private void Start()
	{
		_rooms = new List<RoomEntry>();
		for (int i = 0; i < RoomsButtonScrollArea.TweenableButtons.Length; i++)
		{
			// The comparison is on the exact type, so subclasses of TweenedRoomScrollButton are
			// skipped.
			if (RoomsButtonScrollArea.TweenableButtons[i].GetType() == typeof(TweenedRoomScrollButton))
			{
				TweenedRoomScrollButton item = (TweenedRoomScrollButton)RoomsButtonScrollArea.TweenableButtons[i];
				if (item != null)
				{
					_rooms.Add(item);
				}
			}
		}
		// Stakes are assigned first, then the player counts are applied.
		OnCMessageSessionStart();
		OnCMessageLobbyDisplay();
	}

	/// <summary>
	/// Builds one RoomData per stake with one-based IDs; for example, a stake of 100 at index 0
	/// with a tax multiplier of 2 gives ID 1, Bet 100 and MinimumCost 200.
	/// </summary>
	private void Populate(ArrayList list)
	{
		Log("Populate... ");
		if (list != null && list.Count > 0)
		{
				for (int i = 0; i < list.Count; i++)
				{
					RoomData roomData = new RoomData();
					roomData.ID = i + 1;
					// Each element is unboxed as int, so the list must hold boxed ints.
					roomData.Bet = (int)list[i];
					roomData.MinimumCost = (int)list[i] * LocalUserData.RoomlistTaxMultiplier;
					if (_rooms[i] != null)
					{
						_rooms[i].Data = roomData;
					}
					else
					{
						Util.Log("SHIEEEEEEEEEEEETDDDD");
						Util.Log("SHIEEEEEEEEEEEETDDDD");
						Util.Log("SHIEEEEEEEEEEEETDDDD");
						Util.Log("SHIEEEEEEEEEEEETDDDD");
						Util.Log("SHIEEEEEEEEEEEETDDDD");
						Util.Log("SHIEEEEEEEEEEEETDDDD");
					}
				}
		}
	}

	private void Log(object obj)
	{
		Util.Log("RoomsScreenUI " + obj, Color.red);
	}

	public RoomEntry GetRoomWithIndex(int roomIndex)
	{
		return _rooms[roomIndex];
	}

	public override void EnterViewport(Action completeAction = null)
	{
		base.EnterViewport(completeAction);
	}

	public override void AnimateIn(Action completeAction = null)
	{
		// Running tweens are killed first so a half-finished slide does not fight the new one; the
		// container is then placed one width to the left, shown, and slid to x = 0.
		Container.DOKill();
		Container.localPosition = new Vector3(-Container.GetWidth(), Container.localPosition.y);
		Show();
		Container.DOLocalMoveX(0f, DataValues.SCREEN_ANIM_DELAY).OnComplete(() => OnComplete(completeAction));
	}

	public override void AnimateOut(Action completeAction = null)
	{
		Container.DOKill();
		// The lobby scroll area is shown and this screen hidden only after the slide finishes.
		Container.DOLocalMoveX(-Container.GetWidth(), DataValues.SCREEN_ANIM_DELAY).OnComplete(delegate
		{
			Util.ShowObject(MainMenuGUI.Instance.LobbyScreen.CustomScrollArea.gameObject);
			Hide();
			OnComplete(completeAction);
		});
	}
}
