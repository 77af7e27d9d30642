using System;
using System.Collections;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;

/// <summary>
/// The state of the joined match. The server handlers in SFSEventHandlers fill it and then call
/// SetNextMatchEvent, which raises MATCH_EVENT for the table (GameGUI). Seat and player indexes are
/// the server's 1-based screen indexes; 0 means none.
/// </summary>
[Serializable]
public class MatchData
{
    /// <summary>
    /// Raised on every SetNextMatchEvent, with the MatchEvents value as payload.
    /// </summary>
    public const string MATCH_EVENT = "MATCH_EVENT";

    public enum MatchEvents
    {
        NONE,
        GAME_JOIN,
        GAME_START,
        IN_GAME_START,
        IN_GAME_DECLARE,
        IN_GAME_EXCHANGE,
        IN_GAME_NEXT_TURN,
        IN_GAME_END,
        GAME_CANCEL
    }

    private ArrayList _players;
    private ArrayList _winners;
    private SafeQueue<CMessageIngameNextTurn> _nextTurns;
    private int _clientSeatIndex = -1;

    public MatchData(MatchEvents matchEvent)
    {
        CurrentMatchEvent = matchEvent;
    }

    public MatchEvents CurrentMatchEvent { get; private set; }

    public int RoomState { get; set; }
    public int GameState { get; set; }
    public int Token { get; set; }
    public int TimerSeconds { get; set; }
    public bool CountWastedTime { get; set; }
    public bool FromReconnect { get; set; }

    public int CurrentPlayerIndex { get; set; }
    public int PreviousPlayerIndex { get; set; }
    public int FirstPlayerIndex { get; set; }
    public int RefuserPlayerIndex { get; set; }

    public long Pot { get; set; }
    public long Stake { get; set; }

    public int TotalDoublesSmall { get; set; }
    public int TotalDoublesBig { get; set; }
    public ArrayList ClientDoubles { get; set; }
    public ArrayList DoublesExchanges { get; set; }

    public int TrumpCardCode { get; set; }
    public bool ClientHasTrumpInStartingCards { get; set; }
    public bool CanDeclareTrump { get; set; }

    public int CurrentCardNo { get; set; }
    public int PickedUpCard { get; set; }
    public bool ClientHasDrawnCard { get; set; }
    public bool CanMeld { get; set; }
    public bool ClientHasSuccessfulMelds { get; set; }

    public ArrayList ClientStartCards { get; set; }
    public ArrayList ReconnectCards { get; set; }
    public ArrayList Discards { get; set; }
    public ArrayList WinningHand { get; set; }

    public ArrayList ClientUpdatesMoney { get; set; }
    public ArrayList ClientUpdatesProfilesStart { get; set; }
    public ArrayList ClientUpdateProfilesEnd { get; set; }
    public long ClientNewExpCurrent { get; set; }
    public long ClientNewExpNeeded { get; set; }

    /// <summary>
    /// CPlayerS entries; never null.
    /// </summary>
    public ArrayList Players
    {
        get
        {
            if (_players == null)
            {
                _players = new ArrayList();
            }
            return _players;
        }
        set { _players = value; }
    }

    /// <summary>
    /// Seat indexes of the hand's winners; never null.
    /// </summary>
    public ArrayList Winners
    {
        get
        {
            if (_winners == null)
            {
                _winners = new ArrayList();
            }
            return _winners;
        }
        set { _winners = value; }
    }

    /// <summary>
    /// The client's seat. Until it is set (seating, sitting down, standing up), it is the seat of the
    /// player marked is_me in Players, or 0 when the client is not seated.
    /// </summary>
    public int ClientSeatIndex
    {
        get
        {
            if (_clientSeatIndex >= 0)
            {
                return _clientSeatIndex;
            }
            for (int i = 0; i < Players.Count; i++)
            {
                CPlayerS player = Players[i] as CPlayerS;
                if (player != null && player.is_me)
                {
                    return player.screen_index;
                }
            }
            return 0;
        }
        set { _clientSeatIndex = value; }
    }

    /// <summary>
    /// Next-turn messages waiting for the table, oldest first.
    /// </summary>
    public SafeQueue<CMessageIngameNextTurn> CMessageInGameNextTurns
    {
        get
        {
            if (_nextTurns == null)
            {
                _nextTurns = new SafeQueue<CMessageIngameNextTurn>();
            }
            return _nextTurns;
        }
    }

    public void AddToNextTurnDataToQueue(CMessageIngameNextTurn data)
    {
        CMessageInGameNextTurns.Enqueue(data);
    }

    public void SetNextMatchEvent(MatchEvents matchEvent)
    {
        Util.Log("MatchData: " + CurrentMatchEvent + " -> " + matchEvent);
        CurrentMatchEvent = matchEvent;
        LocalEventDispatcher.DispatchEvent(MATCH_EVENT, matchEvent);
    }
}
