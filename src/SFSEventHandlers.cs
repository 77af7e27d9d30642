/*
 * Takes server messages that arrive already parsed into message objects, casts each to its
 * concrete type, logs it, and copies its fields into shared static state held by LocalUserData and
 * Overlord.Instance.MatchData. After storing, a handler either raises a local event through
 * LocalEventDispatcher or queues a match event with MatchData.SetNextMatchEvent. Queued match
 * events are processed only once every field they need is set. Most in-match handlers return early
 * while MatchData is null, and CMessageGameJoinEvent is the only handler here that creates it, so
 * a join must come before any other match message can take effect. Session start fills profile,
 * shop and leaderboard data. Lobby display rebuilds the room population table, and lobby room
 * updates then overwrite single entries of that table.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Util;

using System.Collections.Generic;
using System.Text;

using com.renredex.goxlib.messages;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;

/// <summary>
/// Static handlers with no state of their own: each public method takes the message as object,
/// casts it to the one type it expects, and returns nothing; its results live in LocalUserData,
/// Overlord and MatchData.
/// </summary>
public class SFSEventHandlers
{
	public static void CMessageServerDataEvent (object classObject)
	{
		Util.Log ("CMessageServerDataEvent: ");
		Util.Log ("Servers: " + (classObject as CMessageServerData).servers);
	}

	public static void CMessageIngameShareEvent (object classObject)
	{
		Util.Log ("CMessageIngameShareEvent: ");
		Util.Log ("Money: " + (classObject as CMessageIngameShare).money + " - totalBonus: " + (classObject as CMessageIngameShare).total_bonus);

		// When LocalUserData.IsNotNull is false, the message is only logged and none of its values
		// are stored.
		if(!LocalUserData.IsNotNull) { return; }

		// The chained assignment writes the same server total to both MoneyValue and the public
		// profile, so the two stay equal; for example, money 500 sets both to 500. total_bonus is
		// only logged.
		LocalUserData.MoneyValue        = LocalUserData.UserPublicProfile.money = (classObject as CMessageIngameShare).money;
		LocalUserData.SharesReceived    = (classObject as CMessageIngameShare).shares;
	}

	public static void CMessageSynevoBonusEvent (object classObject)
	{
		Util.Log ("CMessageSynevoBonusEvent: ");
		Util.Log ("synevo_bonus: " + (classObject as CMessageSynevoBonus).synevo_bonus + " - synevo_total: " + (classObject as CMessageSynevoBonus).synevo_total);

		// The whole message is kept as the pending reward because the reward dispatch carries no
		// argument; listeners must read synevo_bonus and synevo_total from PendingSynevo, so it
		// has to be set before the dispatch.
		LocalUserData.PendingSynevo = (classObject as CMessageSynevoBonus);
		LocalEventDispatcher.DispatchEvent_RewardSynevo ();
		LocalEventDispatcher.DispatchEvent (EventManager.PAYMENTS_LOADING_TOGGLE, false);
	}

	public static void CMessageMoneyBonusEvent (object classObject)
	{
		Util.Log ("CMessageMoneyBonusEvent: ");
		Util.Log ("money_bonus: " + (classObject as CMessageMoneyBonus).money_bonus + " - money_total: " + (classObject as CMessageMoneyBonus).money_total);

		// Same order as the synevo bonus: store the pending value, raise the reward event, then hide
		// the loading indicator.
		LocalUserData.PendingMoney = (classObject as CMessageMoneyBonus);
		LocalEventDispatcher.DispatchEvent_RewardMoney ();
		LocalEventDispatcher.DispatchEvent (EventManager.PAYMENTS_LOADING_TOGGLE, false);
	}

	public static void CMessagePurchaseSeeEvent (object classObject)
	{
		// Builds one log line with the item, the source index and every target index, each
		// followed by " - "; targets [2, 5] give "target indexes: 2 - 5 - ".
		CMessagePurchaseSee data = (classObject as CMessagePurchaseSee);
		StringBuilder strb = new StringBuilder ();
		strb.Append ("data.item: " + data.item + " - data.source_index: " + data.source_index);
		strb.Append (" - target indexes: ");
		for (int i = 0; i < data.target_indexes.Count; i++) {
			strb.Append(data.target_indexes[i] + " - ");
		}

		Util.Log (strb.ToString ());
		strb = null;


		Util.Log (" || PURCHASE SEE " + classObject.ToString () + " ||");
		// The complete message, not just the logged fields, goes to listeners of the item-bought
		// event.
		LocalEventDispatcher.DispatchEvent_InGameItemBought (data);
	}

	public static void CMessagePurchaseDoEvent (object classObject)
	{
		CMessagePurchaseDo data = (classObject as CMessagePurchaseDo);
		// Both balances are overwritten with the server's totals, not adjusted by a difference,
		// and this happens even when no item came back.
		LocalUserData.SynevoValue 	= data.synevo;
		LocalUserData.MoneyValue = data.money;


		// Only when the server returned an item is it stored as the last purchase and selected at
		// once, by sending an item select request that carries that item's id.
		if(data.my_item != null)
		{
			Overlord.ItemPurchased = data.my_item;

			CReqdataItemSelect dataItemSelect = new CReqdataItemSelect ();
			dataItemSelect.item_index = Overlord.ItemPurchased.id;
			AdvancedConnector.Instance.SendRequest (CReqdataItemSelect.COMMAND_NAME, dataItemSelect);
			Util.Log ("|| PURCHASE DO " + classObject.ToString () + " ||");

				
			Util.Log ("| synevo: " + (classObject as CMessagePurchaseDo).synevo);
			Util.Log ("| money: " + (classObject as CMessagePurchaseDo).money);
		}
	}

	/// <summary>
	/// Logs the sender and both forms of the message text, and nothing else.
	/// </summary>
	public static void CMessageChatEvent (object classObject)
	{
		Util.Log ("CMessageChatEvent: ");
		Util.Log ("User: " + (classObject as CMessageChat).username + " - UID:" + (classObject as CMessageChat).uid);
		Util.Log ("Raw Msg: " + (classObject as CMessageChat).raw_message + " - Msg:" + (classObject as CMessageChat).message);
	}

	public static void CMessageSwitchSpectEvent(object classObject)
	{
		
	}

	public static void CMessageItemSelectEvent (object classObject)
	{
		// Hands the message unchanged to Overlord.OnItemSelect, which decides what selecting the
		// item does.
		CMessageItemSelect data = (classObject as CMessageItemSelect);
		Overlord.OnItemSelect (data);
	}

	public static void CMessageIngameTrumpUndoEvent (object classObject)
	{
		
	}

	public static void CMessageIngameTrumpPickEvent (object classObject)
	{
		
	}

	public static void CMessageIngameStartEvent (object classObject)
	{
		// Start data is ignored when no join has created MatchData.
		if(Overlord.Instance.MatchData == null) { return; }

		//CMessageIngameStart is a recopilation of all the game's starting data. Its parsed data is then handled from MatchData
		CMessageIngameStart data = (classObject as CMessageIngameStart);

		// Per-round flags are cleared before the new round's data is copied in, so flags from the
		// previous round do not carry over.
		Overlord.Instance.MatchData.CanMeld = false;
		Overlord.Instance.MatchData.ClientHasSuccessfulMelds = false;
		Overlord.Instance.MatchData.ClientHasTrumpInStartingCards = false;
		Overlord.Instance.MatchData.CanDeclareTrump = false;

		Overlord.Instance.MatchData.RefuserPlayerIndex = data.refuser;
		Overlord.Instance.MatchData.Pot = data.pot;
		Overlord.Instance.MatchData.Stake = data.stake;
		Overlord.Instance.MatchData.CurrentPlayerIndex = data.turn;
		// -1 means no player has moved yet; both the first player and the current player start at
		// the server's turn index.
		Overlord.Instance.MatchData.PreviousPlayerIndex = -1;
		Overlord.Instance.MatchData.FirstPlayerIndex = data.turn;
    	Overlord.Instance.MatchData.TrumpCardCode = data.trump;
		Overlord.Instance.MatchData.ClientStartCards = data.cards;
		Overlord.Instance.MatchData.ClientUpdatesMoney = data.money_updates;
		Overlord.Instance.MatchData.ClientUpdatesProfilesStart = data.profile_updates;

		// The stake is subtracted from the local money at round start; money 1000 with stake 50
		// leaves 950.
		LocalUserData.MoneyValue -= data.stake;
		// The start event is queued only after every field above is set, so the code that handles
		// IN_GAME_START sees complete round data.
		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.IN_GAME_START);

		Util.Log ("First Player: " + Overlord.Instance.MatchData.FirstPlayerIndex, Color.green);


		// The card list may be null; the check guards only the log line.
		if(data.cards != null)
		{
			Util.Log ("Client user Pieces: " + data.cards.Count + " | " + Util.LogArrayCardNumberAndColor (data.cards));
		}
	}

	public static void CMessageIngamePickupOldEvent (object classObject)
	{
		// Logs who picked up the old card and which card it was; no state changes.
		CMessageIngamePickupOld data = (classObject as CMessageIngamePickupOld);

		Util.Log ("CMessageIngamePickupOldEvent...");
		Util.Log ("Requester: " + data.screen_index);
		Util.Log ("Card: " + Util.LogCardNumberAndColor(data.card_index, true));
	}

	public static void CMessageIngamePickupNewEvent (object classObject)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		// The pickup is applied only while no next-turn messages are waiting in the queue;
		// otherwise the message is dropped without any effect.
		if(Overlord.Instance.MatchData.CMessageInGameNextTurns.IsEmpty)
		{
			CMessageIngamePickupNew data = (classObject as CMessageIngamePickupNew);
			Overlord.Instance.MatchData.CurrentCardNo = data.current_card;
			Overlord.Instance.MatchData.PickedUpCard = data.card_index;

			// Raised by string name, with the whole message as payload for listeners.
			LocalEventDispatcher.DispatchEvent ("MSG_INGAME_PICKUP_NEW", data);
		}
	}

	public static void CMessageIngameExchangeEvent (object classObject)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		CMessageIngameExchange data = (classObject as CMessageIngameExchange);
		// The token is stored as int, next to the exchange list and the countdown for this phase,
		// before the exchange event is queued.
		Overlord.Instance.MatchData.Token = (int)data.token;
		Overlord.Instance.MatchData.DoublesExchanges = data.exchange;
		Overlord.Instance.MatchData.TimerSeconds = data.seconds;
		Util.LogArrayCardNumberAndColor (Overlord.Instance.MatchData.DoublesExchanges);
		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.IN_GAME_EXCHANGE);
	}

	public static void CMessageIngameEndEvent (object classObject)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		CMessageIngameEnd data = (classObject as CMessageIngameEnd);

		Util.Log("CMessageIngameEndEvent: " + data);


		// ClientUpdatesMoney is overwritten here with the end-of-round updates, replacing the ones
		// stored at round start.
		Overlord.Instance.MatchData.WinningHand = data.winning_hand;
		Overlord.Instance.MatchData.Winners = data.winners;
		Overlord.Instance.MatchData.ClientNewExpCurrent = data.exp_current;
		Overlord.Instance.MatchData.ClientNewExpNeeded = data.exp_needed;
		Overlord.Instance.MatchData.ClientUpdateProfilesEnd = data.profile_updates;
		Overlord.Instance.MatchData.ClientUpdatesMoney = data.money_updates;
		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.IN_GAME_END);
	}

	public static void CMessageIngameDoublesEvent (object classObject)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		CMessageIngameDoubles data = (classObject as CMessageIngameDoubles);
		// The totals are replaced and then announced with a null payload, so listeners read the
		// new values from MatchData.
		Overlord.Instance.MatchData.TotalDoublesBig = data.doubles_large;
		Overlord.Instance.MatchData.TotalDoublesSmall = data.doubles_small;
		LocalEventDispatcher.DispatchEvent_UpdateDoubles (null);
	}

	public static void CMessageIngameDeclareEvent (object classObject)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		CMessageIngameDeclare data = (classObject as CMessageIngameDeclare);

		// Token, the client's own doubles and the timer are stored before IN_GAME_DECLARE is
		// queued, so whoever handles that event can read them.
		Overlord.Instance.MatchData.Token = (int)data.token;
		Overlord.Instance.MatchData.ClientDoubles = data.doubles;
		Overlord.Instance.MatchData.TimerSeconds = data.seconds;

		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.IN_GAME_DECLARE);

		// Starts a rich-text log line with a yellow heading and then appends each double card
		// followed by " - "; a null list leaves only the heading.
		string doublesLog = "<color="+ColorX.ToHex(Color.yellow, true)+">" + "Your Doubles: - </color>";
		if(data.doubles != null)
		{
			for(int i = 0; i < data.doubles.Count; i++)
			{
				doublesLog += Util.LogCardNumberAndColor ((int)data.doubles[i], true) + " - ";
			}
		}

		Util.Log (doublesLog);
	}

	public static void CMessageIngameCheevEvent (object classObject)
	{
		
	}

	public static void CMessageGameStartEvent (object classObject)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		CMessageGameStart data = (classObject as CMessageGameStart);

		// Game start stores only the countdown and money updates before queueing GAME_START.
		Overlord.Instance.MatchData.TimerSeconds = data.seconds;
		Overlord.Instance.MatchData.ClientUpdatesMoney = data.money_updates;

		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.GAME_START);
	}

	public static void CMessageGameJoinEvent (object classObject)
	{
		// A direct cast instead of "as", so a message of another type throws InvalidCastException
		// here instead of becoming null.
		CMessageGameJoin data = ((CMessageGameJoin)classObject);
		Util.Log("GAME JOIN DUMP DATA: " + data.Dump());
		Overlord.Instance.LastJoinedRoom = data.room_id;
		// A fresh MatchData replaces any earlier one, so no state from a previous match survives;
		// this is what lets the null guards in the other handlers pass.
		Overlord.Instance.MatchData = new MatchData (MatchData.MatchEvents.NONE);

		Overlord.Instance.MatchData.RoomState = data.room_state;
		Overlord.Instance.MatchData.GameState = data.game_data.game_state;


		Overlord.Instance.MatchData.Token = (int)data.token;
		Overlord.Instance.MatchData.TimerSeconds = data.seconds;

		Overlord.Instance.MatchData.Players = data.players;
		Overlord.Instance.MatchData.Winners = data.game_data.winners;
		Overlord.Instance.MatchData.CurrentPlayerIndex = data.game_data.turn;
		// On join, both the first and the current player are set from the game's current turn.
		Overlord.Instance.MatchData.FirstPlayerIndex = data.game_data.turn;

		Overlord.Instance.MatchData.TotalDoublesSmall = data.game_data.doubles_small;
		Overlord.Instance.MatchData.TotalDoublesBig = data.game_data.doubles_large;
		Overlord.Instance.MatchData.TrumpCardCode = data.game_data.trump;

		Overlord.Instance.MatchData.CurrentCardNo = data.game_data.current_card;
		Overlord.Instance.MatchData.ClientHasDrawnCard = data.game_data.card_taken;
		// meld_trigger equal to 1 enables melding; any other value disables it.
		Overlord.Instance.MatchData.CanMeld = data.game_data.meld_trigger==1;

		Overlord.Instance.MatchData.Pot = data.game_data.pot;
		Overlord.Instance.MatchData.Stake = data.stake;

		// The presence of reconnect_data marks a rejoin; only then are the client's cards and
		// doubles restored from it, and otherwise both are set to null.
		Overlord.Instance.MatchData.FromReconnect = (data.reconnect_data != null);
		Overlord.Instance.MatchData.ReconnectCards = (Overlord.Instance.MatchData.FromReconnect)?data.reconnect_data.cards:null;
		Overlord.Instance.MatchData.ClientDoubles = (Overlord.Instance.MatchData.FromReconnect)?data.reconnect_data.doubles:null;

		Overlord.Instance.MatchData.Discards = data.game_data.discard;

		// GAME_JOIN is queued before the scene load below, once all join fields are filled in.
		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.GAME_JOIN);

		// Wasted-time counting is turned on only when the room has at least two players; a lone
		// player leaves it at its default.
		if (Overlord.Instance.MatchData.Players.Count != 0 && Overlord.Instance.MatchData.Players.Count > 1) {
			Overlord.Instance.MatchData.CountWastedTime = true;
		}

		// Audio is disabled first, then the game scene is loaded.
		Overlord.Instance.DisableAudio ();
		Overlord.Instance.LoadGameScene (null);
	}

	public static void CMessageGameCancelEvent (object classObject)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		// Cancel only queues the event; no fields are changed.
		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.GAME_CANCEL);
	}

	public static void CMessageGameExitPlayerEvent (object classObject)
	{
		// The exit message is forwarded whole to listeners of the player-exit event.
		LocalEventDispatcher.DispatchEvent_PlayerExit ((classObject as CMessageGameExitPlayer));
	}

	public static void CMessageLobbyUpdateRoomEvent (object classObject)
	{
		CMessageLobbyUpdateRoom data = classObject as CMessageLobbyUpdateRoom;

		StringBuilder strb = new StringBuilder ();

		strb.Append ("ID: " + data.id + " | ");
		strb.Append ("Players: " + data.players + " | ");
		strb.Append ("Family: " + data.family + " | ");
		strb.Append ("Family_total: " + data.family_total + " | ");
		Util.Log (strb.ToString ());

		// The indexer adds or replaces the entry for this family, so family 3 with family_total 12
		// sets RoomsStatus[3] to 12. The table is rebuilt from scratch by CallMainMenuInit.
		LocalUserData.RoomsStatus [data.family] = data.family_total;
		LocalEventDispatcher.DispatchEvent_RoomUpdate (data);
	}

	public static void QMessageErrorEvent (object classObject)
	{
		QMessageError data = classObject as QMessageError;
		// Error messages are forwarded whole to listeners of the error event.
		LocalEventDispatcher.DispatchEvent_Error (data);
	}

	public static void CMessageSessionStartEvent (object classObject)
	{
		CMessageSessionStart dataS = (classObject as CMessageSessionStart);
		// All session data is stored and announced before the logging below, so listeners get the
		// data whatever the leaderboard lists hold.
		LocalUserData.GameShop 			= dataS.game_shop;
		LocalUserData.GameCollection 	= dataS.game_collection;
		LocalUserData.UserPrivateProfile = dataS.profile_private;
		LocalUserData.UserPublicProfile  = dataS.profile_public;
		LocalUserData.RoomListStakes	= dataS.roomlist_stakes;
		LocalUserData.RoomlistTaxMultiplier = dataS.roomlist_tax_multiplier;
		LocalUserData.LeaderboardsGeneral = dataS.leaderboards_general;
		LocalUserData.LeaderboardsGeneralMe = dataS.leaderboards_general_me;
		LocalUserData.LeaderboardsMonthly = dataS.leaderboards_monthly;
		LocalUserData.LeaderboardsMonthlyMe = dataS.leaderboards_monthly_me;

		LocalEventDispatcher.DispatchEvent_SessionStartData ();

		Util.Log (" ");

		// Each of the four leaderboard lists is logged entry by entry, with the rating passed
		// through Util.NumeralSubstitution. An empty list and a null list each produce their own
		// error line.
		if(dataS.leaderboards_general != null && dataS.leaderboards_general.Count != 0)
		{
			for(int i = 0; i < dataS.leaderboards_general.Count; i++)
			{
				Util.Log ("GeneralTop: " + i + " spot " + ((CLeaderS) dataS.leaderboards_general[i]).spot + " - uid: " + ((CLeaderS) dataS.leaderboards_general[i]).uid + " - name: " +
					((CLeaderS) dataS.leaderboards_general[i]).name + " rating: " + Util.NumeralSubstitution(((CLeaderS) dataS.leaderboards_general[i]).rating));
			}
		}
		else
		{
			if(dataS.leaderboards_general != null)
			{
				Util.LogError ("dataS.leaderboards_general is empty");
			}
			else
			{
				Util.LogError ("dataS.leaderboards_general is null");
			}
		}

		Util.Log (" ");

		if(dataS.leaderboards_monthly != null && dataS.leaderboards_monthly.Count != 0)
		{
			for(int i = 0; i < dataS.leaderboards_monthly.Count; i++)
			{
				Util.Log ("MonthlyTop: " + i + " spot " + ((CLeaderS) dataS.leaderboards_monthly[i]).spot + " - uid: " + ((CLeaderS) dataS.leaderboards_monthly[i]).uid + " - name: " +
				          ((CLeaderS) dataS.leaderboards_monthly[i]).name + " rating: " + Util.NumeralSubstitution(((CLeaderS) dataS.leaderboards_monthly[i]).rating));
			}
		}
		else
		{
			if(dataS.leaderboards_monthly != null)
			{
				Util.LogError ("dataS.leaderboards_monthly is empty");
			}
			else
			{
				Util.LogError ("dataS.leaderboards_monthly is null");
			}
		}

		Util.Log (" ");

		if(dataS.leaderboards_general_me != null && dataS.leaderboards_general_me.Count != 0)
		{
			for(int i = 0; i < dataS.leaderboards_general_me.Count; i++)
			{
				Util.Log ("GeneralMyPos: " + i + " spot " + ((CLeaderS) dataS.leaderboards_general_me[i]).spot + " - uid: " + ((CLeaderS) dataS.leaderboards_general_me[i]).uid + " - name: " +
				          ((CLeaderS) dataS.leaderboards_general_me[i]).name + " rating: " + Util.NumeralSubstitution(((CLeaderS) dataS.leaderboards_general_me[i]).rating));
			}
		}
		else
		{
			if(dataS.leaderboards_general_me != null)
			{
				Util.LogError ("dataS.leaderboards_general_me is empty");
			}
			else
			{
				Util.LogError ("dataS.leaderboards_general_me is null");
			}
		}

		Util.Log (" ");

		if(dataS.leaderboards_monthly_me != null && dataS.leaderboards_monthly_me.Count != 0)
		{
			for(int i = 0; i < dataS.leaderboards_monthly_me.Count; i++)
			{
				Util.Log ("MonthlyMyPos: " + i + " spot " + ((CLeaderS) dataS.leaderboards_monthly_me[i]).spot + " - uid: " + ((CLeaderS) dataS.leaderboards_monthly_me[i]).uid + " - name: " +
				          ((CLeaderS) dataS.leaderboards_monthly_me[i]).name + " rating: " + Util.NumeralSubstitution(((CLeaderS) dataS.leaderboards_monthly_me[i]).rating));
			}
		}
		else
		{
			if(dataS.leaderboards_monthly_me != null)
			{
				Util.LogError ("dataS.leaderboards_monthly_me is empty");
			}
			else
			{
				Util.LogError ("dataS.leaderboards_monthly_me is null");
			}
		}

		Util.Log (" ");

		// The lag monitor is enabled only at the end of session start, after all session data is
		// stored.
		Overlord.Instance.SfsConnector.EnableLagMonitor ();
	}

	public static void CMessageLobbyDisplay (object classObject)
	{
		Util.Log ("CMessageLobbyDisplay...");
		// Logs first, then shares the room table rebuild with the web variant below.
		CallMainMenuInit (classObject as CMessageLobbyDisplay);
	}

	private static void CallMainMenuInit (CMessageLobbyDisplay classObject)
	{
		// A new dictionary replaces the old one, so earlier counts are lost. Keys are list
		// positions starting at 0, while the log numbers rooms from 1: rooms_status [4, 0, 7]
		// gives {0:4, 1:0, 2:7}, logged as "Room 1 pop: 4".
		LocalUserData.RoomsStatus = new Dictionary<int, int>();
		for (int i = 0; i < classObject.rooms_status.Count; i++) {
			Util.Log ("Room " + (i + 1) + " pop: " + classObject.rooms_status[i]);
			LocalUserData.RoomsStatus.Add (i, (int)classObject.rooms_status [i]);
		}

		// The lobby is initialised only after the room table is filled, so it can read the current
		// counts.
		Overlord.Instance.InitMainMenuSceneLobby (false);
	}

	public static void CMessageLobbyDisplayWebEvent (object classObject)
	{
		// Same table rebuild and lobby init as CMessageLobbyDisplay, without the leading log line.
		CallMainMenuInit ((classObject as CMessageLobbyDisplay));
	}

	public static void CMessageDailyTimerEvent (object classObject)
	{
		CMessageDailyTimer data = (classObject as CMessageDailyTimer);
		// The daily timer is logged only; nothing is stored.
		Util.Log ("CMessageDailyTimerEvent: " + data.timer);
	}

	public static void QMessageShutdownEvent (object classObject)
	{
		Util.Log ("QMessageShutdownEvent: ");
		// The shutdown callback is stored on Overlord before the event is raised, so it is already
		// in place when listeners of the shutdown event run.
		Overlord.Instance.OnShutDownEventAction = Overlord.Instance.CallShutDown;
		LocalEventDispatcher.DispatchEvent_ShutDown ();
	}

	public static void QMessagePingEvent (object classObject)
	{
		// A ping is answered only while Overlord.Focus is true; otherwise it is ignored.
		if(Overlord.Focus)
		{
			Overlord.Instance.SendRequestPing ();
		}
	}



	public static void CMessageIngameNextTurnEvent (object arg0)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		CMessageIngameNextTurn data = (arg0 as CMessageIngameNextTurn);

		// Turn data is queued instead of applied at once; a non-empty queue makes
		// CMessageIngamePickupNewEvent drop new pickups.
		Overlord.Instance.MatchData.AddToNextTurnDataToQueue(data);
		Overlord.Instance.MatchData.SetNextMatchEvent (MatchData.MatchEvents.IN_GAME_NEXT_TURN);
	}

	public static void CMessageGameNewPlayerEvent (object arg0)
	{
		CMessageGameNewPlayer data = (arg0 as CMessageGameNewPlayer);

		Util.Log(" || NEW PLAYER ||", Color.green);
		// The new player's name, id and active flag are logged in green before the player is
		// added.
		Util.Log(" || " + data.profile.username + " - " + data.profile.uid + " - isActive: " + data.active + " ||", Color.green);

		// The message goes whole to Overlord.AddPlayer, which decides how the seat is filled.
		Overlord.Instance.AddPlayer(data);
	}

	public static void CMessageIngameTrumpDeclareEvent (object arg0)
	{
		if(Overlord.Instance.MatchData == null) { return; }

		CMessageIngameTrumpDeclare data = arg0 as CMessageIngameTrumpDeclare;

		Util.Log("Trump Declare points: " + data.points, Color.cyan);
		Util.Log("Trump Declare screeb_index: " + data.screen_index, Color.cyan);
		Util.Log("Trump Declare card: " + Util.LogCardNumberAndColor(data.trump, true), Color.cyan);

		// Only when the declaring seat is the client's own is the local trump declaration turned
		// off. Every client shows the notice below.
		if(data.screen_index == Overlord.Instance.MatchData.ClientSeatIndex)
		{
			Overlord.Instance.MatchData.CanDeclareTrump = false;
		}

		LocalEventDispatcher.DispatchEvent_NotifyMessage(InstructionsManager.Instance.GetGreenInstructions(DataValues.STR_NOTICE_TRUMP));
	}

	public static void CMessageLeaderboardsOnDemandEvent (object arg0)
	{
		CMessageLeaderboardsOnDemand data = arg0 as CMessageLeaderboardsOnDemand;
		// The four leaderboard lists are replaced and announced first; the logging after that is
		// only diagnostic.
		LocalUserData.LeaderboardsGeneral = data.leaderboards_general;
		LocalUserData.LeaderboardsGeneralMe = data.leaderboards_general_me;
		LocalUserData.LeaderboardsMonthly = data.leaderboards_monthly;
		LocalUserData.LeaderboardsMonthlyMe = data.leaderboards_monthly_me;
		LocalEventDispatcher.DispatchEvent_LeaderboardsOnDemand ();

		Util.Log("CmessageLeaderboardsOnDemand");

		Util.Log (" ");

		// Logs general, monthly, monthly-me and general-me lists in that order, each entry with
		// its country, using the same empty and null error lines as session start.
		if(data != null)
		{
			if(data.leaderboards_general != null && data.leaderboards_general.Count != 0)
			{
				for(int i = 0; i < data.leaderboards_general.Count; i++)
				{
					Util.Log ("GeneralTop: " + i + " spot " + ((CLeaderS) data.leaderboards_general[i]).spot + " - uid: " + ((CLeaderS) data.leaderboards_general[i]).uid + " - name: " +
						((CLeaderS) data.leaderboards_general[i]).name + " - country: " + ((CLeaderS) data.leaderboards_general[i]).country + " rating: " + Util.NumeralSubstitution(((CLeaderS) data.leaderboards_general[i]).rating));
				}
			}
			else
			{
				if(data.leaderboards_general != null)
				{
					Util.LogError ("dataS.leaderboards_general is empty");
				}
				else
				{
					Util.LogError ("dataS.leaderboards_general is null");
				}
			}

			Util.Log (" ");

			if(data.leaderboards_monthly != null && data.leaderboards_monthly.Count != 0)
			{
				for(int i = 0; i < data.leaderboards_monthly.Count; i++)
				{
					Util.Log ("MonthlyTop: " + i + " spot " + ((CLeaderS) data.leaderboards_monthly[i]).spot + " - uid: " + ((CLeaderS) data.leaderboards_monthly[i]).uid + " - name: " +
					          ((CLeaderS) data.leaderboards_monthly[i]).name + " - country: " + ((CLeaderS) data.leaderboards_monthly[i]).country +  " rating: " + Util.NumeralSubstitution(((CLeaderS) data.leaderboards_monthly[i]).rating));
				}
			}
			else
			{
				if(data.leaderboards_monthly != null)
				{
					Util.LogError ("dataS.leaderboards_monthly is empty");
				}
				else
				{
					Util.LogError ("dataS.leaderboards_monthly is null");
				}
			}

			Util.Log (" ");

			if(data.leaderboards_monthly_me != null && data.leaderboards_monthly_me.Count != 0)
			{
				for(int i = 0; i < data.leaderboards_monthly_me.Count; i++)
				{
					Util.Log ("MonthlyMyPos: " + i + " spot " + ((CLeaderS) data.leaderboards_monthly_me[i]).spot + " - uid: " + ((CLeaderS) data.leaderboards_monthly_me[i]).uid + " - name: " +
					          ((CLeaderS) data.leaderboards_monthly_me[i]).name + " - country: " + ((CLeaderS) data.leaderboards_monthly_me[i]).country +  " rating: " + Util.NumeralSubstitution(((CLeaderS) data.leaderboards_monthly_me[i]).rating));
				}
			}
			else
			{
				if(data.leaderboards_monthly_me != null)
				{
					Util.LogError ("dataS.leaderboards_monthly_me is empty");
				}
				else
				{
					Util.LogError ("dataS.leaderboards_monthly_me is null");
				}
			}

			Util.Log (" ");

			if(data.leaderboards_general_me != null && data.leaderboards_general_me.Count != 0)
			{
				for(int i = 0; i < data.leaderboards_general_me.Count; i++)
				{
					Util.Log ("GeneralMyPos: " + i + " spot " + ((CLeaderS) data.leaderboards_general_me[i]).spot + " - uid: " + ((CLeaderS) data.leaderboards_general_me[i]).uid + " - name: " +
						((CLeaderS) data.leaderboards_general_me[i]).name + " - country: " + ((CLeaderS) data.leaderboards_general_me[i]).country +  " rating: " + Util.NumeralSubstitution(((CLeaderS) data.leaderboards_general_me[i]).rating));
				}
			}
			else
			{
				if(data.leaderboards_general_me != null)
				{
					Util.LogError ("dataS.leaderboards_general_me is empty");
				}
				else
				{
					Util.LogError ("dataS.leaderboards_general_me is null");
				}
			}
		}
		else
		{
			Util.LogError ("dataS object is null");
		}

		Util.Log (" ");
	}
}
