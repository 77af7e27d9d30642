using System.Collections;
using System.Collections.Generic;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using DG.Tweening;
using RektTransform;
using TMPro;
using UnityEngine;
using UnityEngine.UI.Extensions;

/// <summary>
/// The game scene's hub. Each MatchData event reaches the table here (seats, zones, the client's
/// board), and the client's own actions start here: taking pieces, melding, undo, discarding,
/// closing, trump and doubles, chat, reports, sitting down, standing up and leaving.
/// Seat indexes are the server's 1-based screen indexes.
/// </summary>
public class GameGUI : MonoBehaviour
{
    public enum ClientStates
    {
        NONE,
        // Seated, waiting for the next hand.
        WAIT,
        // Seated and dealt into the running hand.
        PLAY,
        SPECTATE,
        EXIT
    }

    public enum PlayerStates
    {
        SIT_UP,
        SIT_DOWN
    }

    private enum UIState
    {
        NONE,
        WIN,
        PROFILE,
        ITEMS_SHOP,
        REPORT_USER,
        CONFIRM_SWITCH
    }

    private static GameGUI _instance;

    public SeatsManager SeatsManager;
    public TableManager TableManager;
    public BoardManager BoardManager;
    public WinnerScreenUI WinScreen;
    public ItemsShopScreenUI ItemsShopScreen;
    public ProfileScreenUI ProfileScreen;
    public ReportUserScreenUI ReportUserScreen;
    public ConfimSwitchStatusScreenUI ConfirmSwitchStatusScreen;
    public ChatScreenUI ChatScreen;

    /// <summary>
    /// Seconds left before the hand starts, and for declaring doubles.
    /// </summary>
    public TextMeshProUGUI CountdownDisplay;

    /// <summary>
    /// Stop catching the pointer while a piece is dragged, so the drop reaches what lies below.
    /// </summary>
    public CanvasGroup[] DragCanvasGroups;

    private ClientStates _clientState = ClientStates.NONE;
    private PlayerStates _playerState = PlayerStates.SIT_UP;
    private InGameStateHandler.InGameState _currentInGameState = InGameStateHandler.InGameState.IDLE;
    private UIState _uiState = UIState.NONE;
    private Dictionary<UIState, ScreenUI> _screens;

    private bool _initialized;
    private bool _clientMeldingPhase;
    private PieceScript _grabbedPiece;
    private int _remainingPieces;
    private Vector3 _betSumPosition;
    private float _meldOptionsY;
    private Coroutine _countdown;

    // The client's moves of the current turn, undone last first.
    private readonly List<UndoObject> _undoActions = new List<UndoObject>();
    private BoardStatus _boardStatus = new BoardStatus { PendingMelds = new List<List<PieceScript>>() };
    private readonly List<PieceScript> _turnPickups = new List<PieceScript>();
    private readonly List<CStealS> _turnSteals = new List<CStealS>();
    private PieceScript _trumpPiece;

    // The discard pile, oldest first; taken pieces are hidden and dropped from the list.
    private readonly List<PieceScript> _discards = new List<PieceScript>();

    #region Properties

    public static GameGUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameGUI>();
            }
            return _instance;
        }
    }

    private MatchData Match
    {
        get { return Overlord.Instance.MatchData; }
    }

    public ClientStates ClientState
    {
        get { return _clientState; }
        set
        {
            _clientState = value;
            Log("Client state: " + _clientState);
        }
    }

    public PlayerStates PlayerState
    {
        get { return _playerState; }
    }

    /// <summary>
    /// Every set raises IN_GAME_STATE with the state, then shows the meld options the state allows.
    /// </summary>
    public InGameStateHandler.InGameState CurrentInGameState
    {
        get { return _currentInGameState; }
        set
        {
            _currentInGameState = value;
            Log("In-game state: " + _currentInGameState);
            LocalEventDispatcher.DispatchEvent(EventManager.IN_GAME_STATE, _currentInGameState);
            ShowAllowedMeldOptions();
        }
    }

    /// <summary>
    /// While true, a tap on a board piece melds its group instead of discarding it.
    /// </summary>
    public bool ClientMeldingPhase
    {
        get { return _clientMeldingPhase; }
        set { _clientMeldingPhase = value; }
    }

    /// <summary>
    /// The board piece being dragged, if any; the meld buttons do nothing meanwhile.
    /// </summary>
    public PieceScript GrabbedPiece
    {
        get { return _grabbedPiece; }
        set { _grabbedPiece = value; }
    }

    /// <summary>
    /// The board copy of the discard the pile was broken at; it must be melded before discarding.
    /// </summary>
    public PieceScript BreakPrimaryPiece
    {
        get { return _boardStatus.BrokenPiece; }
        set { _boardStatus.BrokenPiece = value; }
    }

    private Dictionary<UIState, ScreenUI> Screens
    {
        get
        {
            if (_screens == null)
            {
                _screens = new Dictionary<UIState, ScreenUI>
                {
                    { UIState.WIN, WinScreen },
                    { UIState.PROFILE, ProfileScreen },
                    { UIState.ITEMS_SHOP, ItemsShopScreen },
                    { UIState.REPORT_USER, ReportUserScreen },
                    { UIState.CONFIRM_SWITCH, ConfirmSwitchStatusScreen }
                };
            }
            return _screens;
        }
    }

    #endregion

    #region MonoCallbacks

    private void Awake()
    {
        _instance = this;

        EventManager.AddEventListener(EventManager.INIT_GAME_SCENE, OnInitGameScene);
        EventManager.AddEventListener(MatchData.MATCH_EVENT, OnMatchEvent);
        EventManager.AddEventListener(EventManager.UNDO_ACTIONS, OnUndoActions);
        EventManager.AddEventListener(EventManager.TOGGLE_CANVAS_GROUPS, OnToggleCanvasGroups);
        EventManager.AddEventListener(EventManager.UPDATE_DOUBLES, OnUpdateDoubles);
        EventManager.AddEventListener(EventManager.IN_GAME_ITEM_BOUGHT, OnInGameItemBought);
        EventManager.AddEventListener(EventManager.BACK_BUTTON, OnBackButton);
        EventManager.AddEventListener(EventManager.END_GAME, OnEndGame);
        EventManager.AddEventListener(CMessageIngamePickupNew.COMMAND_NAME, OnPickupNew);

        SFSEventManager.AddEventListener(CMessageIngamePickupOld.COMMAND_NAME, OnPickupOld);
        SFSEventManager.AddEventListener(CMessageIngameTrumpPick.COMMAND_NAME, OnTrumpPick);
        SFSEventManager.AddEventListener(CMessageIngameTrumpUndo.COMMAND_NAME, OnTrumpUndo);
        SFSEventManager.AddEventListener(CMessageIngameTrumpDeclare.COMMAND_NAME, OnTrumpDeclare);
    }

    private void Start()
    {
        foreach (KeyValuePair<UIState, ScreenUI> screen in Screens)
        {
            screen.Value.Hide();
        }
        HideCountdown();

        ProfileScreen.BuyGiftFor = OnBuyGiftFor;
        TableManager.SitUpLeaveSceneButton.ButtonComponent.onClick.AddListener(OnSitUpLeaveClick);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandleBackButton();
        }
    }

    private void OnDestroy()
    {
        SFSEventManager.RemoveEventListener(CMessageIngamePickupOld.COMMAND_NAME, OnPickupOld);
        SFSEventManager.RemoveEventListener(CMessageIngameTrumpPick.COMMAND_NAME, OnTrumpPick);
        SFSEventManager.RemoveEventListener(CMessageIngameTrumpUndo.COMMAND_NAME, OnTrumpUndo);
        SFSEventManager.RemoveEventListener(CMessageIngameTrumpDeclare.COMMAND_NAME, OnTrumpDeclare);
        HiResScreenShots.OnScreenShot -= OnReportScreenShot;
    }

    #endregion

    #region Match Events

    /// <summary>
    /// Runs once the scene, camera and canvas are set up: seats the players of the join, and when a
    /// hand is already running (a turn is set), lays out the table as it stands.
    /// </summary>
    private void OnInitGameScene(object arg0)
    {
        if (_initialized)
        {
            return;
        }
        _initialized = true;

        if (Match == null)
        {
            Overlord.Instance.MatchData = new MatchData(MatchData.MatchEvents.NONE);
        }

        SeatsManager.Init();
        _betSumPosition = TableManager.BetSum.RectTransform.position;
        _remainingPieces = DataValues.TOTAL_NO_OF_PIECES;
        for (int i = 0; i < BoardManager.BoardRows.Count; i++)
        {
            BoardManager.BoardRows[i].OnElementGrabbed.AddListener(OnPieceGrabbed);
            BoardManager.BoardRows[i].OnElementDropped.AddListener(OnPieceDropped);
        }
        TableManager.SetDefaultLeaveButton();

        SeatPlayers();

        if (Match.CurrentPlayerIndex > 0)
        {
            RestoreRunningHand();
        }
        else
        {
            Notify(DataValues.STR_NOTICE_PLAYERS_WAIT);
        }

        SeatsManager.CheckPendingBonus();
        ProcessNextTurns();
    }

    private void OnMatchEvent(object arg0)
    {
        // Until the scene is set up, the join's data is read from MatchData at that point.
        if (!_initialized || Match == null)
        {
            return;
        }

        switch ((MatchData.MatchEvents)arg0)
        {
            case MatchData.MatchEvents.GAME_START:
                OnGameStart();
                break;
            case MatchData.MatchEvents.IN_GAME_START:
                OnInGameStart();
                break;
            case MatchData.MatchEvents.IN_GAME_DECLARE:
                OnInGameDeclare();
                break;
            case MatchData.MatchEvents.IN_GAME_EXCHANGE:
                OnInGameExchange();
                break;
            case MatchData.MatchEvents.IN_GAME_NEXT_TURN:
                ProcessNextTurns();
                break;
            case MatchData.MatchEvents.IN_GAME_END:
                OnInGameEnd();
                break;
            case MatchData.MatchEvents.GAME_CANCEL:
                OnGameCancel();
                break;
        }
    }

    private void SeatPlayers()
    {
        SeatsManager.SetPlayersInSeats();

        if (Match.ClientSeatIndex > 0)
        {
            SeatsManager.GetSeatAt(Match.ClientSeatIndex).AddTimerListeners();
            SetPlayerState(PlayerStates.SIT_DOWN);
        }
        else
        {
            SetPlayerState(PlayerStates.SIT_UP);
        }
    }

    /// <summary>
    /// A join into a running hand: the zones, the discards, every player's melds and points, the
    /// turn, and on a reconnect the client's own pieces and doubles.
    /// </summary>
    private void RestoreRunningHand()
    {
        TableManager.ShowStackedPileZone();
        TableManager.ShowTrumpZone();
        TableManager.ShowDiscardsZone();
        TableManager.BetSum.Bet = Match.Pot;
        TableManager.BetSum.Show();

        if (Match.Discards != null)
        {
            for (int i = 0; i < Match.Discards.Count; i++)
            {
                AddDiscard((int)Match.Discards[i], 0);
            }
        }

        for (int i = 0; i < Match.Players.Count; i++)
        {
            CPlayerS player = Match.Players[i] as CPlayerS;
            if (player == null || !IsSeat(player.screen_index))
            {
                continue;
            }

            SeatsManager.UpdatePlayerPoints(player.points, player.screen_index);
            if (player.melds != null)
            {
                for (int j = 0; j < player.melds.Count; j++)
                {
                    HookMeldLine(SeatsManager.GetSeatAt(player.screen_index).MeldZone.PopulateMeldZone((ArrayList)player.melds[j]));
                }
                if (player.screen_index == Match.ClientSeatIndex && player.melds.Count > 0)
                {
                    Match.ClientHasSuccessfulMelds = true;
                }
            }
        }
        SeatsManager.SetStealsOwners();

        if (Match.FromReconnect && Match.ClientSeatIndex > 0)
        {
            ClientState = ClientStates.PLAY;
            if (Match.ReconnectCards != null)
            {
                for (int i = 0; i < Match.ReconnectCards.Count; i++)
                {
                    AddPieceToClientBoard((int)Match.ReconnectCards[i]);
                }
            }
            if (Match.ClientDoubles != null && Match.ClientDoubles.Count > 0)
            {
                TableManager.UpdatePlayerDoubles(Match.ClientDoubles);
                TableManager.DoublesZone.DeActivateRefuseButton();
            }
            Notify(DataValues.STR_NOTICE_RECONNECT);
        }
        else
        {
            Notify(DataValues.STR_NOTICE_GAME_IN_PROGRESS);
        }

        UpdatePlayerDoublesCount();
        StartTurn(Match.ClientHasDrawnCard);
    }

    /// <summary>
    /// The countdown to the hand: the table is cleared, the players' money set, and the seats' bets
    /// fly to the pot.
    /// </summary>
    private void OnGameStart()
    {
        ResetTableForNewHand();
        UpdateMoney(Match.ClientUpdatesMoney);

        if (PlayerState == PlayerStates.SIT_DOWN)
        {
            ClientState = SeatsManager.ConfirmClientUserIsPlaying() ? ClientStates.PLAY : ClientStates.WAIT;
        }

        StartCountdown(Match.TimerSeconds);
        SeatsManager.UpdateOverallStakes(Match.Stake);
        StartUserBetsAnimation();
        Notify(DataValues.STR_NOTICE_START);
    }

    /// <summary>
    /// The deal: the client's pieces go on its board; pot, stake, trump and the first turn are set.
    /// The first player starts with one piece more and so starts by discarding.
    /// </summary>
    private void OnInGameStart()
    {
        HideCountdown();
        ResetClientToStartGameData();
        _discards.Clear();
        TableManager.SetTableToDefault();

        SeatsManager.UpdateOverallStakes(Match.Stake);
        UpdateMoney(Match.ClientUpdatesMoney);
        UpdateProfilesStart(Match.ClientUpdatesProfilesStart);

        TableManager.ShowStackedPileZone();
        TableManager.ShowTrumpZone();
        TableManager.ShowDiscardsZone();
        TableManager.BetSum.Bet = Match.Pot;
        TableManager.BetSum.Show();

        int dealt = 0;
        if (Match.ClientStartCards != null && Match.ClientStartCards.Count > 0)
        {
            ClientState = ClientStates.PLAY;
            for (int i = 0; i < Match.ClientStartCards.Count; i++)
            {
                AddPieceToClientBoard((int)Match.ClientStartCards[i]);
            }
            // The first player holds one piece more than the others.
            int hand = Match.ClientStartCards.Count - (Match.FirstPlayerIndex == Match.ClientSeatIndex ? 1 : 0);
            dealt = hand * CountPlayingSeats() + 1;
        }
        SetRemainingPieces(DataValues.TOTAL_NO_OF_PIECES - dealt - 1);

        Match.ClientHasTrumpInStartingCards = HoldsTrumpPair(Match.ClientStartCards);
        Match.CanDeclareTrump = Match.ClientHasTrumpInStartingCards;
        TableManager.CheckCanDeclareTrump();

        StartTurn(Match.FirstPlayerIndex == Match.ClientSeatIndex);
        if (ConfirmClientTurn() && Match.FirstPlayerIndex == Match.ClientSeatIndex)
        {
            Notify(DataValues.STR_NOTICE_FIRST);
        }
    }

    /// <summary>
    /// The declare phase: the doubles zone offers the client's doubles and the refusal of the hand
    /// until the timer runs out or the next turn comes.
    /// </summary>
    private void OnInGameDeclare()
    {
        TableManager.UpdatePlayerDoubles(Match.ClientDoubles);
        Notify(DataValues.STR_NOTICE_DOUBLE);
        StartCountdown(Match.TimerSeconds, EndDeclarePhase);
    }

    private void EndDeclarePhase()
    {
        TableManager.DoublesZone.ClearDoubles();
        TableManager.DoublesZone.DeActivateRefuseButton();
    }

    /// <summary>
    /// The exchange list holds pairs: a piece code of the client's, then the code it becomes.
    /// </summary>
    private void OnInGameExchange()
    {
        if (Match.DoublesExchanges == null)
        {
            return;
        }

        for (int i = 0; i + 1 < Match.DoublesExchanges.Count; i += 2)
        {
            SwapExchangePiece((int)Match.DoublesExchanges[i], (int)Match.DoublesExchanges[i + 1]);
        }
    }

    private void ProcessNextTurns()
    {
        if (Match == null)
        {
            return;
        }

        while (!Match.CMessageInGameNextTurns.IsEmpty)
        {
            ApplyNextTurn(Match.CMessageInGameNextTurns.Dequeue());
        }
    }

    /// <summary>
    /// The turn of the player before (the current player until now) is shown: its pick-up, melds,
    /// steals, points and discard (the table's current card); for the client, its own moves are
    /// kept. Then the turn passes on.
    /// </summary>
    private void ApplyNextTurn(CMessageIngameNextTurn data)
    {
        if (data == null)
        {
            return;
        }

        int previous = Match.CurrentPlayerIndex;
        Match.PreviousPlayerIndex = previous;
        Match.GameState = data.game_state;
        Match.TimerSeconds = data.seconds;
        if (data.meld_trigger > 0)
        {
            Match.CanMeld = true;
        }
        HideCountdown();
        EndDeclarePhase();

        Log("Next turn: " + previous + " -> " + data.turn + " ok: " + data.ok);

        if (IsSeat(previous) && previous == Match.ClientSeatIndex)
        {
            EndClientTurn();
        }
        else if (IsSeat(previous))
        {
            ShowOpponentTurn(previous, data);
        }

        if (IsSeat(previous) && data.new_points != 0)
        {
            SeatsManager.UpdatePlayerPoints(SeatsManager.GetSeatAt(previous).SeatPoints + data.new_points, previous);
        }

        if (data.current_card > 0 && FindDiscard(data.current_card) == null)
        {
            AddDiscard(data.current_card, previous);
        }

        UpdateMoney(data.money_updates);
        UpdateProfilesEnd(data.profile_updates);
        SeatsManager.SetStealsOwners();

        Match.CurrentPlayerIndex = data.turn;
        StartTurn(false);
    }

    private void ShowOpponentTurn(int seat, CMessageIngameNextTurn data)
    {
        // A card of the pile means the player broke the pile there; any other card came off the
        // stack.
        PieceScript brokenAt = FindDiscard(data.card);
        if (brokenAt != null)
        {
            RemoveDiscardsFrom(_discards.IndexOf(brokenAt));
        }
        else if (data.card > 0)
        {
            SetRemainingPieces(_remainingPieces - 1);
        }

        if (data.new_melds != null)
        {
            for (int i = 0; i < data.new_melds.Count; i++)
            {
                HookMeldLine(SeatsManager.GetSeatAt(seat).MeldZone.PopulateMeldZone((ArrayList)data.new_melds[i]));
            }
        }

        if (data.new_stolen != null)
        {
            for (int i = 0; i < data.new_stolen.Count; i++)
            {
                CStealS steal = data.new_stolen[i] as CStealS;
                if (steal == null || !IsSeat(steal.player_index))
                {
                    continue;
                }
                List<MeldLine> lines = SeatsManager.GetSeatAt(steal.player_index).MeldZone.MeldLineList;
                if (steal.meld_index >= 0 && steal.meld_index < lines.Count)
                {
                    lines[steal.meld_index].AddPieceToMeldGroup(steal.card, steal.meld_direction);
                }
            }
        }
    }

    /// <summary>
    /// The end of the hand: winning hand, winners, final points, money, experience and level; the
    /// win screen opens when the client won or levelled up.
    /// </summary>
    private void OnInGameEnd()
    {
        HideCountdown();
        ClientMeldingPhase = false;
        CurrentInGameState = InGameStateHandler.InGameState.IDLE;
        SeatsManager.ResetTurnCountdownTimers();
        TableManager.SetWinningHand();

        int levelBefore = LocalUserData.UserPublicProfile != null ? LocalUserData.UserPublicProfile.exp_level : 0;
        UpdateMoney(Match.ClientUpdatesMoney);
        UpdateProfilesEnd(Match.ClientUpdateProfilesEnd);
        bool levelledUp = LocalUserData.UserPublicProfile != null && LocalUserData.UserPublicProfile.exp_level > levelBefore;

        UpdateWinnersData();

        bool clientWon = Match.ClientSeatIndex > 0 && Match.Winners.Contains(Match.ClientSeatIndex);
        if (clientWon)
        {
            WinScreen.SetWinnerData(SeatsManager.GetSeatAt(Match.ClientSeatIndex));
        }

        if (Match.ClientSeatIndex > 0 && LocalUserData.UserPrivateProfile != null)
        {
            SeatsManager.AnimateClientExp();
            LocalUserData.UserPrivateProfile.exp_current = Match.ClientNewExpCurrent;
            LocalUserData.UserPrivateProfile.exp_needed = Match.ClientNewExpNeeded;
        }

        if (PlayerState == PlayerStates.SIT_DOWN)
        {
            ClientState = ClientStates.WAIT;
        }

        Notify(clientWon ? DataValues.STR_NOTICE_WIN_ME : DataValues.STR_NOTICE_WIN_OTHER);

        if (clientWon || levelledUp)
        {
            ChangeUIStateToWin();
        }
    }

    private void OnGameCancel()
    {
        HideCountdown();
        ResetTableForNewHand();
        CurrentInGameState = InGameStateHandler.InGameState.IDLE;
        if (PlayerState == PlayerStates.SIT_DOWN)
        {
            ClientState = ClientStates.WAIT;
        }
        Notify(DataValues.STR_NOTICE_CANCEL);
    }

    /// <summary>
    /// Starts the current player's timer and sets the client's state: its own turn starts with a
    /// draw unless it already holds its piece.
    /// </summary>
    private void StartTurn(bool clientHasPiece)
    {
        SeatsManager.StartTurnCountdown(Match.CurrentPlayerIndex);
        Match.ClientHasDrawnCard = ConfirmClientTurn() && clientHasPiece;

        if (ConfirmClientTurn())
        {
            CurrentInGameState = clientHasPiece ? InGameStateHandler.InGameState.DISCARD : InGameStateHandler.InGameState.DRAW;
            Notify(clientHasPiece ? DataValues.STR_NOTICE_DISCARD : DataValues.STR_NOTICE_CLIENT_TURN);
        }
        else
        {
            CurrentInGameState = InGameStateHandler.InGameState.IDLE;
        }
    }

    #endregion

    #region Client Board

    public PieceScript AddPieceToClientBoard(int pieceCode)
    {
        PieceScript piece = NewPiece(pieceCode);
        BoardManager.AddPieceToBoard(piece, 0);
        return piece;
    }

    public BoardRow GetBoardRowAt(int index)
    {
        return BoardManager.BoardRows[index];
    }

    public int GetBoardNoOfPieces()
    {
        return BoardManager.GetNoOfPieces();
    }

    public RectTransform GetBoardRectTransform()
    {
        return BoardManager.RectTransform;
    }

    public void DragExpandShrink()
    {
        if (BoardManager.Expanded)
        {
            ShrinkBoard();
        }
        else
        {
            ExpandBoard();
        }
    }

    /// <summary>
    /// The board rises to show its lower rows, and the meld options rise with it.
    /// </summary>
    public void ExpandBoard()
    {
        if (BoardManager.Expanded)
        {
            return;
        }

        _meldOptionsY = TableManager.MeldOptions.ImagesContainer.anchoredPosition.y;
        BoardManager.Expand();
        TableManager.MeldOptions.AnimateVertical(_meldOptionsY + BoardManager.ExpandHeight, DataValues.DEFAULT_ANIM_SPEED);
        ExpandBoardButtonScript button = FindObjectOfType<ExpandBoardButtonScript>();
        if (button != null)
        {
            button.RotateDownward();
        }
    }

    public void ShrinkBoard()
    {
        if (!BoardManager.Expanded)
        {
            return;
        }

        BoardManager.Shrink();
        TableManager.MeldOptions.AnimateVertical(_meldOptionsY, DataValues.DEFAULT_ANIM_SPEED);
        ExpandBoardButtonScript button = FindObjectOfType<ExpandBoardButtonScript>();
        if (button != null)
        {
            button.RotateUpward();
        }
    }

    /// <summary>
    /// The client's piece with the first code becomes the second, with the swap animation.
    /// </summary>
    public void SwapExchangePiece(int ownedPieceCode, int exchangedPieceCode)
    {
        PieceScript piece = BoardManager.GetPiece(ownedPieceCode);
        if (piece == null)
        {
            Log("Exchange: no piece " + Util.LogCardNumberAndColor(ownedPieceCode) + " on the board");
            return;
        }

        piece.Swap(exchangedPieceCode);
        if (AnimationManager.Instance != null)
        {
            AnimationManager.Instance.AnimateSwap(piece, ownedPieceCode, exchangedPieceCode, piece.NearInvisible, null, () => piece.ImageComponent.color = Color.white);
        }
    }

    public void RestackCardsPile()
    {
        TableManager.RestackCardsPile();
    }

    /// <summary>
    /// Empties the client's board and forgets the turn's moves, as at the start of a hand.
    /// </summary>
    public void ResetClientToStartGameData()
    {
        BoardManager.ClearBoard();
        _undoActions.Clear();
        DispatchUndoCount();
        _boardStatus = new BoardStatus { PendingMelds = new List<List<PieceScript>>() };
        _turnPickups.Clear();
        _turnSteals.Clear();
        _trumpPiece = null;
        ClientMeldingPhase = false;
        GrabbedPiece = null;
        LocalEventDispatcher.DispatchEvent(EventManager.RESET_BROKEN_STATUS);
    }

    private void OnPieceGrabbed(ReorderableList.ReorderableListEventStruct eventStruct)
    {
        GrabbedPiece = eventStruct.PieceScript;
    }

    private void OnPieceDropped(ReorderableList.ReorderableListEventStruct eventStruct)
    {
        GrabbedPiece = null;
    }

    #endregion

    #region Client Actions

    /// <summary>
    /// A tap on a board piece: while melding it melds the piece's group; on the client's turn, once
    /// it holds its piece, it discards.
    /// </summary>
    public void OnBoardPieceClick(PieceScript piece)
    {
        if (!IsOnBoard(piece) || GrabbedPiece != null)
        {
            return;
        }

        if (ClientMeldingPhase)
        {
            piece.OnMeld();
            return;
        }

        if (!ConfirmClientTurn())
        {
            Notify(DataValues.STR_TUT_WRONG_TURN);
            return;
        }

        if (CurrentInGameState == InGameStateHandler.InGameState.DRAW)
        {
            Notify(DataValues.STR_TUT_TOOEARLY);
            return;
        }

        if (CurrentInGameState == InGameStateHandler.InGameState.DISCARD)
        {
            DiscardPiece(piece);
        }
    }

    /// <summary>
    /// Ends the client's turn with the piece, sending the turn's pick-ups, melds and steals. The
    /// piece stays hidden on the board until the server takes the turn.
    /// </summary>
    private void DiscardPiece(PieceScript piece)
    {
        if (IsOnBoard(BreakPrimaryPiece))
        {
            Notify(DataValues.STR_TUT_BREAK_DISCARD);
            return;
        }

        if (IsOnBoard(_trumpPiece))
        {
            Notify(DataValues.STR_NOTICE_NO_MELDS_TRUMP);
            return;
        }

        if (!Match.ClientHasSuccessfulMelds && _boardStatus.HasPendingMelds && GetPendingMeldPoints() < DataValues.MIN_FIRST_MELD_POINTS)
        {
            Notify(DataValues.STR_TUT_TOOFEW);
            return;
        }

        Overlord.Instance.SendRequestDiscard(piece,
            Util.GetArrayListFromList(_turnPickups),
            Util.GetArrayListFromMelds(_boardStatus.PendingMelds),
            Util.GetArrayListFromStolen(_turnSteals));

        UndoObject undo = NewUndoObject(UndoObject.UndoType.UNDO_DISCARD, UndoDiscard);
        undo.DiscardPiece = piece;
        undo.BoardPieceMoves = TakeFromBoard(new List<PieceScript> { piece });
        AddUndoAction(undo);

        ClientMeldingPhase = false;
        LocalEventDispatcher.DispatchEvent_ResetPieceColor();
        CurrentInGameState = InGameStateHandler.InGameState.IDLE;
    }

    /// <summary>
    /// Colours the board's groups for melding: valid melds green (a tap melds them), other groups
    /// of three or more red.
    /// </summary>
    public void ReadyBoardForMelding()
    {
        if (!ConfirmClientTurn() || CurrentInGameState != InGameStateHandler.InGameState.DISCARD)
        {
            Notify(DataValues.STR_TUT_WRONG_TURN);
            return;
        }

        ClientMeldingPhase = true;
        TableManager.MeldOptions.MeldButtonTextPair.Hide();
        TableManager.MeldOptions.DoneMeldButtonTextPair.Show();
        ColorBoardGroups();
        Notify(DataValues.STR_TUT_CAN_MELD);
    }

    private void ColorBoardGroups()
    {
        List<List<PieceScript>> groups = BoardManager.GetGroups();
        for (int i = 0; i < groups.Count; i++)
        {
            bool valid = Util.EvaluateMeld(groups[i]);
            for (int j = 0; j < groups[i].Count; j++)
            {
                PieceScript piece = groups[i][j];
                piece.MeldGroup = groups[i];
                piece.OnMeldClick = null;
                if (valid)
                {
                    piece.ValidMeldPiece();
                    piece.OnMeldClick = OnMeldGroupClick;
                }
                else if (groups[i].Count >= 3)
                {
                    piece.InValidMeldPiece();
                }
                else
                {
                    piece.ResetColorPiece();
                }
            }
        }
    }

    /// <summary>
    /// The group leaves the board for a new meld line in the client's meld zone, kept temporary
    /// until the server takes the turn.
    /// </summary>
    private void OnMeldGroupClick(List<PieceScript> group)
    {
        if (!ClientMeldingPhase || SeatsManager.ClientUserSeat == null || !Util.EvaluateMeld(group))
        {
            return;
        }

        List<PieceScript> meld = new List<PieceScript>(group);
        MeldLine line = SeatsManager.ClientUserSeat.MeldZone.PopulateMeldZone(Util.GetArrayListFromList(meld));
        line.IsTemp = true;
        HookMeldLine(line);

        UndoObject undo = NewUndoObject(UndoObject.UndoType.UNDO_MELD, UndoMeld);
        undo.Meld = meld;
        undo.TempMeldLine = line;
        undo.BoardPieceMoves = TakeFromBoard(meld);
        AddUndoAction(undo);

        _boardStatus.PendingMelds.Add(meld);
        ColorBoardGroups();
    }

    /// <summary>
    /// A board piece dropped on a meld line is a steal: it joins that line at the end it was
    /// dropped on. A line that no longer makes a meld gives the piece back.
    /// </summary>
    private void OnPieceDroppedOnMeldLine(MeldLine line, ReorderableList.ReorderableListEventStruct eventStruct)
    {
        PieceScript piece = eventStruct.PieceScript;
        if (piece == null || piece.BoardParent == null)
        {
            return;
        }

        int seat = 0;
        int meldIndex = -1;
        for (int i = 0; i < SeatsManager.Seats.Length && meldIndex < 0; i++)
        {
            meldIndex = SeatsManager.Seats[i].MeldZone.MeldLineList.IndexOf(line);
            seat = i + 1;
        }

        BoardPieceMove move = new BoardPieceMove { Piece = piece, BoardParent = piece.BoardParent, PiecePosition = piece.LastPosition };
        if (piece.BoardParent.PieceList.Contains(piece))
        {
            move.PiecePosition = piece.GetLocalPosition();
            piece.BoardParent.RemovePieceFromList(piece);
        }
        piece.BoardParent = null;
        piece.MeldLineParent = line;
        piece.IsDraggable = false;
        if (!line.Pieces.Contains(piece))
        {
            line.Pieces.Add(piece);
        }

        CStealS steal = new CStealS
        {
            card = piece.PieceCode,
            player_index = seat,
            meld_index = meldIndex,
            meld_direction = piece.transform.GetSiblingIndex() == 0 ? -1 : 1
        };

        UndoObject undo = NewUndoObject(UndoObject.UndoType.UNDO_STEAL, UndoSteal);
        undo.Steal = steal;
        undo.TempMeldLine = line;
        undo.BoardPieceMoves = new List<BoardPieceMove> { move };

        if (meldIndex < 0 || !Util.EvaluateMeld(GetLineCodes(line)))
        {
            UndoSteal(undo);
            return;
        }

        _turnSteals.Add(steal);
        line.Resize();
        AddUndoAction(undo);
    }

    /// <summary>
    /// A tap on a discard on the client's draw: the last one is asked of the server
    /// (REQ_INGAME_PICKUP_OLD); an older one breaks the pile there, taking it and every later discard
    /// to the board.
    /// </summary>
    private void OnDiscardedPieceClick(PieceScript piece)
    {
        int index = _discards.IndexOf(piece);
        if (index < 0)
        {
            return;
        }

        if (!ConfirmClientTurn() || CurrentInGameState != InGameStateHandler.InGameState.DRAW)
        {
            Notify(DataValues.STR_TUT_WRONG_TURN);
            return;
        }

        if (index == _discards.Count - 1)
        {
            Overlord.Instance.SendRequestPickUpOld();
            return;
        }

        List<PieceScript> pickups = _discards.GetRange(index, _discards.Count - index);
        List<PieceScript> duplicates = new List<PieceScript>();
        for (int i = 0; i < pickups.Count; i++)
        {
            pickups[i].Hide();
            duplicates.Add(AddPieceToClientBoard(pickups[i].PieceCode));
        }

        BreakPrimaryPiece = duplicates[0];
        BreakPrimaryPiece.WasBroken = true;
        _turnPickups.AddRange(pickups);

        UndoObject undo = NewUndoObject(UndoObject.UndoType.UNDO_BREAK, UndoBreak);
        undo.BreakPrimaryPiece = BreakPrimaryPiece;
        undo.Pickups = pickups;
        undo.PickupsBoardDuplicates = duplicates;
        AddUndoAction(undo);

        Match.ClientHasDrawnCard = true;
        CurrentInGameState = InGameStateHandler.InGameState.DISCARD;
        Notify(DataValues.STR_TUT_BREAK_DISCARD);
    }

    /// <summary>
    /// Closing the hand (the end-game button) sends the board's groups, once they are melds but for
    /// the one closing piece.
    /// </summary>
    private void OnEndGame(object arg0)
    {
        if (!ConfirmClientTurn() || CurrentInGameState != InGameStateHandler.InGameState.DISCARD)
        {
            return;
        }

        _boardStatus.BoardMeldGroupsList = BoardManager.GetGroups();
        _boardStatus.Error = GetClosingError(_boardStatus.BoardMeldGroupsList);
        Log("Closing: " + _boardStatus.Error);

        if (_boardStatus.Error != BoardStatus.ClosingError.CLOSING_OK)
        {
            return;
        }

        Overlord.Instance.SendRequestEndGame(Util.GetArrayListFromMelds(_boardStatus.BoardMeldGroupsList));
        CurrentInGameState = InGameStateHandler.InGameState.IDLE;
    }

    private BoardStatus.ClosingError GetClosingError(List<List<PieceScript>> groups)
    {
        int closingPieces = 0;
        for (int i = 0; i < groups.Count; i++)
        {
            if (groups[i].Count == 1)
            {
                closingPieces++;
            }
            else if (groups[i].Count < 3)
            {
                return BoardStatus.ClosingError.CLOSING_BAD_GROUPS_LENGTH;
            }
            else if (!Util.EvaluateMeld(groups[i]))
            {
                return BoardStatus.ClosingError.CLOSING_BAD_GROUPS_FORMAT;
            }
        }

        if (closingPieces == 0)
        {
            return BoardStatus.ClosingError.CLOSING_BAD_GROUPS_NO_CLOSING;
        }
        return closingPieces == 1 ? BoardStatus.ClosingError.CLOSING_OK : BoardStatus.ClosingError.CLOSING_BAD_GROUPS_LENGTH;
    }

    /// <summary>
    /// An empty seat was tapped: a standing client asks to sit there (REQ_SWITCH_STATUS).
    /// </summary>
    public void SitDownOnHolder(int seatIndex)
    {
        if (PlayerState != PlayerStates.SIT_UP)
        {
            return;
        }
        Overlord.Instance.SendRequestSwitchStatus(seatIndex);
    }

    /// <summary>
    /// Seated in a running hand, leaving asks for confirmation (the bet is lost); seated otherwise,
    /// it stands up (the server's exit of the client's seat follows); standing, it leaves.
    /// </summary>
    private void OnSitUpLeaveClick()
    {
        if (PlayerState == PlayerStates.SIT_UP)
        {
            SetClientState(ClientStates.EXIT);
        }
        else if (ClientState == ClientStates.PLAY)
        {
            ChangeUIState(UIState.CONFIRM_SWITCH);
        }
        else
        {
            Overlord.SitUpRequestSent = true;
            Overlord.Instance.ExitRoom();
        }
    }

    public void ChatButtonAction()
    {
        ChatScreen.ChatToggle();
    }

    public void OnHolderProfileClick(CUserProfilePublicS profile)
    {
        // The profile opens on its stats, as from the lobby.
        ProfileScreen.SelectedProfile = profile;
        ProfileScreenUI.CurrentProfileSection = ProfileScreenUI.ProfileSection.STATS;
        ChangeUIState(UIState.PROFILE);
    }

    private void OnBuyGiftFor(CUserProfilePublicS profile)
    {
        ItemsShopScreen.SelectedProfile = profile;
        ChangeUIState(UIState.ITEMS_SHOP);
    }

    /// <summary>
    /// Opens the report for the profile on show, with a screenshot of the table.
    /// </summary>
    public void ReportUser()
    {
        ReportUserScreen.ReportedProfile = ProfileScreen.SelectedProfile;
        ReportUserScreen.ScreenShotBytes = null;
        HiResScreenShots.OnScreenShot -= OnReportScreenShot;
        HiResScreenShots.OnScreenShot += OnReportScreenShot;
        Overlord.Instance.TakeScreenShot();
        ChangeUIState(UIState.REPORT_USER);
    }

    private void OnReportScreenShot(byte[] bytes)
    {
        HiResScreenShots.OnScreenShot -= OnReportScreenShot;
        ReportUserScreen.ScreenShotBytes = bytes;
    }

    #endregion

    #region Undo

    public int GetUndoActions()
    {
        return _undoActions.Count;
    }

    public void UndoLastAction()
    {
        if (_undoActions.Count == 0)
        {
            return;
        }

        UndoObject undo = _undoActions[_undoActions.Count - 1];
        _undoActions.RemoveAt(_undoActions.Count - 1);
        Log("Undo " + undo.Type);
        undo.UndoAction(undo);
        DispatchUndoCount();
    }

    /// <summary>
    /// A server error on the turn (EG00-EG17) takes back every move of it. A refused close leaves
    /// nothing to undo: the client, still holding its piece, goes on from the discard.
    /// </summary>
    private void OnUndoActions(object arg0)
    {
        while (_undoActions.Count > 0)
        {
            UndoLastAction();
        }
        if (CurrentInGameState == InGameStateHandler.InGameState.IDLE && ConfirmClientTurn() && Match.ClientHasDrawnCard)
        {
            CurrentInGameState = InGameStateHandler.InGameState.DISCARD;
        }
        ClientMeldingPhase = false;
        LocalEventDispatcher.DispatchEvent_ResetPieceColor();
        ShowAllowedMeldOptions();
    }

    private UndoObject NewUndoObject(UndoObject.UndoType type, System.Action<UndoObject> undoAction)
    {
        return new UndoObject
        {
            Type = type,
            GameState = CurrentInGameState,
            UndoAction = undoAction,
            ID = type + "_" + _undoActions.Count
        };
    }

    private void AddUndoAction(UndoObject undo)
    {
        _undoActions.Add(undo);
        DispatchUndoCount();
    }

    private void DispatchUndoCount()
    {
        LocalEventDispatcher.DispatchEvent(EventManager.UNDO_ACTIONS_COUNT_CHANGE, _undoActions.Count);
    }

    private void UndoDiscard(UndoObject undo)
    {
        ReturnToBoard(undo.BoardPieceMoves);
        CurrentInGameState = undo.GameState;
    }

    private void UndoMeld(UndoObject undo)
    {
        SeatsManager.RemoveMeldLineFromSeat(Match.ClientSeatIndex, undo.TempMeldLine);
        _boardStatus.PendingMelds.Remove(undo.Meld);
        ReturnToBoard(undo.BoardPieceMoves);
        if (ClientMeldingPhase)
        {
            ColorBoardGroups();
        }
    }

    private void UndoSteal(UndoObject undo)
    {
        PieceScript piece = undo.BoardPieceMoves[0].Piece;
        undo.TempMeldLine.RemovePiece(piece);
        undo.TempMeldLine.Resize();
        piece.MeldLineParent = null;
        piece.ImageComponent.raycastTarget = true;
        _turnSteals.Remove(undo.Steal);
        ReturnToBoard(undo.BoardPieceMoves);
    }

    private void UndoBreak(UndoObject undo)
    {
        for (int i = 0; i < undo.PickupsBoardDuplicates.Count; i++)
        {
            PieceScript duplicate = undo.PickupsBoardDuplicates[i];
            if (duplicate.BoardParent != null)
            {
                duplicate.BoardParent.RemovePieceFromList(duplicate);
            }
            Destroy(duplicate.gameObject);
        }
        for (int i = 0; i < undo.Pickups.Count; i++)
        {
            undo.Pickups[i].Show();
            _turnPickups.Remove(undo.Pickups[i]);
        }
        BreakPrimaryPiece = null;
        LocalEventDispatcher.DispatchEvent(EventManager.RESET_BROKEN_STATUS);
        Match.ClientHasDrawnCard = false;
        CurrentInGameState = undo.GameState;
    }

    /// <summary>
    /// The trump piece goes back through the server (REQ_INGAME_TRUMP_UNDO, then MSG_INGAME_TRUMP_UNDO).
    /// </summary>
    private void UndoTrump(UndoObject undo)
    {
        Overlord.Instance.SendRequestTrumpUndo();
    }

    /// <summary>
    /// The server took the client's turn: temporary meld lines stay, the pieces kept for undo go. A
    /// refused turn comes as an error (EG00-EG17), which undoes it before this.
    /// </summary>
    private void EndClientTurn()
    {
        for (int i = 0; i < _undoActions.Count; i++)
        {
            UndoObject undo = _undoActions[i];
            switch (undo.Type)
            {
                case UndoObject.UndoType.UNDO_MELD:
                    undo.TempMeldLine.IsTemp = false;
                    DestroyPieces(undo.Meld);
                    break;
                case UndoObject.UndoType.UNDO_DISCARD:
                    DestroyPieces(new List<PieceScript> { undo.DiscardPiece });
                    break;
                case UndoObject.UndoType.UNDO_BREAK:
                    RemoveDiscards(undo.Pickups);
                    break;
            }
        }

        if (_boardStatus.HasPendingMelds || _turnSteals.Count > 0)
        {
            Match.ClientHasSuccessfulMelds = true;
        }
        Match.CanDeclareTrump = false;
        TableManager.MeldOptions.CanDeclareTrump = false;

        _undoActions.Clear();
        DispatchUndoCount();
        _boardStatus = new BoardStatus { PendingMelds = new List<List<PieceScript>>() };
        _turnPickups.Clear();
        _turnSteals.Clear();
        _trumpPiece = null;
        ClientMeldingPhase = false;
        LocalEventDispatcher.DispatchEvent(EventManager.RESET_BROKEN_STATUS);
    }

    private List<BoardPieceMove> TakeFromBoard(List<PieceScript> pieces)
    {
        List<BoardPieceMove> moves = new List<BoardPieceMove>();
        for (int i = 0; i < pieces.Count; i++)
        {
            moves.Add(new BoardPieceMove { Piece = pieces[i], BoardParent = pieces[i].BoardParent, PiecePosition = pieces[i].GetLocalPosition() });
            if (pieces[i].BoardParent != null)
            {
                pieces[i].BoardParent.RemovePieceFromList(pieces[i]);
            }
            pieces[i].OnMeldClick = null;
            pieces[i].Hide();
        }
        return moves;
    }

    private void ReturnToBoard(List<BoardPieceMove> moves)
    {
        for (int i = 0; i < moves.Count; i++)
        {
            BoardManager.ReturnPieceToRow(moves[i].Piece, moves[i].BoardParent, moves[i].PiecePosition);
            moves[i].Piece.ResetColorPiece();
        }
    }

    public static void DestroyPieces(List<PieceScript> pieces)
    {
        for (int i = 0; i < pieces.Count; i++)
        {
            if (pieces[i] != null)
            {
                Destroy(pieces[i].gameObject);
            }
        }
    }

    #endregion

    #region Server Replies

    /// <summary>
    /// The piece the client drew from the stack.
    /// </summary>
    private void OnPickupNew(object arg0)
    {
        CMessageIngamePickupNew data = (CMessageIngamePickupNew)arg0;
        if (!ConfirmClientTurn())
        {
            return;
        }

        AddPieceToClientBoard(data.card_index);
        SetRemainingPieces(_remainingPieces - 1);
        Match.ClientHasDrawnCard = true;
        CurrentInGameState = InGameStateHandler.InGameState.DISCARD;
        Notify(DataValues.STR_NOTICE_PICKUP);
    }

    /// <summary>
    /// A player took the last discard; for the client it goes on the board.
    /// </summary>
    private void OnPickupOld(object arg0)
    {
        CMessageIngamePickupOld data = (CMessageIngamePickupOld)arg0;
        PieceScript discard = FindDiscard(data.card_index);
        if (discard != null)
        {
            RemoveDiscards(new List<PieceScript> { discard });
        }

        if (Match != null && data.screen_index > 0 && data.screen_index == Match.ClientSeatIndex)
        {
            AddPieceToClientBoard(data.card_index);
            Match.ClientHasDrawnCard = true;
            CurrentInGameState = InGameStateHandler.InGameState.DISCARD;
            Notify(DataValues.STR_NOTICE_OLD_CARD);
        }
    }

    /// <summary>
    /// The trump piece was taken from the table; the current player gets it on its board, to be
    /// melded this turn.
    /// </summary>
    private void OnTrumpPick(object arg0)
    {
        CMessageIngameTrumpPick data = (CMessageIngameTrumpPick)arg0;
        TableManager.HideTrumpZone();

        if (Match != null && ConfirmClientTurn())
        {
            _trumpPiece = AddPieceToClientBoard(data.trump);
            AddUndoAction(NewUndoObject(UndoObject.UndoType.UNDO_TRUMP, UndoTrump));
            Notify(DataValues.STR_NOTICE_TRUMP_PICKUP);
        }
    }

    private void OnTrumpUndo(object arg0)
    {
        CMessageIngameTrumpUndo data = (CMessageIngameTrumpUndo)arg0;
        if (Match != null && ConfirmClientTurn())
        {
            PieceScript piece = _trumpPiece != null ? _trumpPiece : BoardManager.GetPiece(data.trump);
            if (piece != null)
            {
                if (piece.BoardParent != null)
                {
                    piece.BoardParent.RemovePieceFromList(piece);
                }
                Destroy(piece.gameObject);
            }
            _trumpPiece = null;
        }
        TableManager.ShowTrumpZone();
    }

    /// <summary>
    /// A player showed the pair of the trump: its points go to its seat; the client can't show it
    /// twice.
    /// </summary>
    private void OnTrumpDeclare(object arg0)
    {
        CMessageIngameTrumpDeclare data = (CMessageIngameTrumpDeclare)arg0;
        if (Match == null || !_initialized || data.screen_index <= 0 || data.screen_index > SeatsManager.Seats.Length)
        {
            return;
        }

        SeatsManager.UpdatePlayerPoints(SeatsManager.GetSeatAt(data.screen_index).SeatPoints + data.points, data.screen_index);
        if (data.screen_index == Match.ClientSeatIndex)
        {
            TableManager.MeldOptions.CanDeclareTrump = false;
            TableManager.MeldOptions.DeclareTrumpButtonTextPair.Hide();
        }
    }

    #endregion

    #region Seats and States

    public void SetClientState(ClientStates state)
    {
        ClientState = state;

        switch (state)
        {
            case ClientStates.EXIT:
                Overlord.SitUpRequestSent = false;
                Overlord.Instance.CleanUp();
                Overlord.Instance.ExitRoomAndLoadMainMenuScene();
                break;
            case ClientStates.SPECTATE:
                StandUp();
                break;
        }
    }

    /// <summary>
    /// The client left its seat but stays at the table as a spectator.
    /// </summary>
    private void StandUp()
    {
        int seat = Match.ClientSeatIndex;
        ResetClientToStartGameData();
        CurrentInGameState = InGameStateHandler.InGameState.IDLE;

        if (seat > 0)
        {
            SeatsManager.GetSeatAt(seat).IsMe = false;
            SeatsManager.CleanSeat(seat);
        }
        Match.ClientSeatIndex = 0;
        SetPlayerState(PlayerStates.SIT_UP);
    }

    /// <summary>
    /// Standing, every seat shows so an empty one can be taken; seated, the empty ones hide.
    /// </summary>
    public void SetPlayerState(PlayerStates state)
    {
        _playerState = state;
        Log("Player state: " + _playerState);

        switch (state)
        {
            case PlayerStates.SIT_DOWN:
                if (Match.ClientSeatIndex > 0)
                {
                    SeatsManager.GetSeatAt(Match.ClientSeatIndex).IsMe = true;
                }
                SeatsManager.HideHolders();
                if (ClientState != ClientStates.PLAY)
                {
                    ClientState = ClientStates.WAIT;
                }
                break;
            case PlayerStates.SIT_UP:
                SeatsManager.ShowSeats();
                ClientState = ClientStates.SPECTATE;
                break;
        }

        TableManager.EnableSwitchStatus = true;
    }

    public bool ConfirmClientTurn()
    {
        return Match != null && Match.ClientSeatIndex > 0 && Overlord.Instance.ConfirmClientTurn();
    }

    /// <summary>
    /// The client sits at the table (not spectating).
    /// </summary>
    public bool ConfirmClientAtTable()
    {
        return Match != null && Match.ClientSeatIndex > 0 && PlayerState == PlayerStates.SIT_DOWN;
    }

    private int CountPlayingSeats()
    {
        int count = 0;
        for (int i = 0; i < SeatsManager.Seats.Length; i++)
        {
            if (SeatsManager.Seats[i].IsCurrentlyPlaying)
            {
                count++;
            }
        }
        return Mathf.Max(count, 1);
    }

    private void UpdateMoney(ArrayList moneyUpdates)
    {
        if (moneyUpdates == null)
        {
            return;
        }

        for (int i = 0; i < moneyUpdates.Count; i++)
        {
            CPlayerMoneyUpdateS update = moneyUpdates[i] as CPlayerMoneyUpdateS;
            if (update != null && IsSeat(update.screen_index))
            {
                SeatsManager.UpdatePlayerHolder(update.screen_index, update.money);
            }
        }
    }

    private void UpdateProfilesStart(ArrayList profileUpdates)
    {
        if (profileUpdates == null)
        {
            return;
        }

        for (int i = 0; i < profileUpdates.Count; i++)
        {
            CProfileUpdateStartS update = profileUpdates[i] as CProfileUpdateStartS;
            if (update != null && IsSeat(update.screen_index))
            {
                SeatsManager.UpdatePlayerHolder(update.screen_index, update.money, update.credit, update.games);
            }
        }
    }

    /// <summary>
    /// Money, credit, wins, level and points after a turn or the hand; a higher level of the client
    /// sets the level-up part of the win screen.
    /// </summary>
    private void UpdateProfilesEnd(ArrayList profileUpdates)
    {
        if (profileUpdates == null)
        {
            return;
        }

        for (int i = 0; i < profileUpdates.Count; i++)
        {
            CProfileUpdateEndS update = profileUpdates[i] as CProfileUpdateEndS;
            if (update != null && IsSeat(update.screen_index))
            {
                SeatsManager.UpdatePlayerHolder(update.screen_index, update.money, update.credit, update.record_credit, update.wins, update.exp_level, (int)update.points);
            }
        }
    }

    private bool IsSeat(int index)
    {
        return index > 0 && index <= SeatsManager.Seats.Length;
    }

    private void OnUpdateDoubles(object arg0)
    {
        UpdatePlayerDoublesCount();
    }

    private void UpdatePlayerDoublesCount()
    {
        if (Match != null && _initialized)
        {
            TableManager.UpdatePlayerDoublesCount(Match.TotalDoublesBig, Match.TotalDoublesSmall);
        }
    }

    /// <summary>
    /// An item bought at the table flies from the buyer's seat to each receiver's, whose item it
    /// becomes.
    /// </summary>
    private void OnInGameItemBought(object arg0)
    {
        CMessagePurchaseSee data = (CMessagePurchaseSee)arg0;
        if (!_initialized || data.item == null || data.target_indexes == null || !IsSeat(data.source_index))
        {
            return;
        }

        Sprite sprite = null;
        if (!Overlord.AssetDictionary.TryGetValue(DataValues.ITEM_KEY + data.item.id, out sprite))
        {
            sprite = Overlord.SpriteData.DefaultItemSprite;
        }

        for (int i = 0; i < data.target_indexes.Count; i++)
        {
            int target = (int)data.target_indexes[i] - 1;
            if (!IsSeat(target + 1))
            {
                continue;
            }

            if (AnimationManager.Instance != null)
            {
                AnimationManager.Instance.AnimateImage(SeatsManager.GetSeatItemPosition(data.source_index - 1), SeatsManager.GetSeatItemPosition(target), sprite, i,
                    null, null, () => SeatsManager.SetItemSpriteFor(target, sprite, data.item.icon_small));
            }
            else
            {
                SeatsManager.SetItemSpriteFor(target, sprite, data.item.icon_small);
            }
        }
    }

    private void OnToggleCanvasGroups(object arg0)
    {
        bool pieceGrabbed = (bool)arg0;
        if (!pieceGrabbed)
        {
            GrabbedPiece = null;
        }
        for (int i = 0; i < DragCanvasGroups.Length; i++)
        {
            DragCanvasGroups[i].blocksRaycasts = !pieceGrabbed;
        }
    }

    #endregion

    #region Bets and Winners

    /// <summary>
    /// Each playing seat's bet flies to the pot, one after the other, then the pot shows their sum.
    /// </summary>
    public void StartUserBetsAnimation()
    {
        List<SequenceActionData> steps = new List<SequenceActionData>();
        long pot = 0;
        for (int i = 0; i < SeatsManager.Seats.Length && steps.Count < 5; i++)
        {
            UserHolder seat = SeatsManager.Seats[i];
            if ((seat.UserProfile == null && !seat.IsRobot) || !seat.IsCurrentlyPlaying)
            {
                continue;
            }
            pot += seat.UserBetS.Bet;
            steps.Add(SequenceActionData.CreateSequenceActionData(0.1f, () => AnimateBetToPot(seat)));
        }
        while (steps.Count < 5)
        {
            steps.Add(null);
        }

        Overlord.Instance.BetsAnimationSequencer.CreateSequence(steps[0], steps[1], steps[2], steps[3], steps[4], () =>
        {
            if (this)
            {
                TableManager.BetSum.Bet = pot;
                TableManager.BetSum.Show();
            }
        });
    }

    private void AnimateBetToPot(UserHolder seat)
    {
        if (!this || seat == null)
        {
            return;
        }

        Transform bet = seat.UserBetS.transform;
        Vector3 startPosition = bet.position;
        seat.UserBetS.Show();
        bet.DOMove(TableManager.BetSum.RectTransform.position, DataValues.DEFAULT_ANIM_SPEED).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            if (seat)
            {
                seat.UserBetS.Hide();
                bet.position = startPosition;
            }
        });
    }

    /// <summary>
    /// The winners' seats animate and every player's final points show; the pot rises above the
    /// table's centre, then splits to the winners.
    /// </summary>
    public void UpdateWinnersData()
    {
        for (int i = 0; i < Match.Winners.Count; i++)
        {
            int winner = (int)Match.Winners[i];
            if (IsSeat(winner))
            {
                SeatsManager.AnimateWinner(winner);
            }
        }
        SeatsManager.ShowFinalPoints();

        if (Match.Winners.Count == 0)
        {
            return;
        }

        RectTransform betSum = TableManager.BetSum.RectTransform;
        Transform canvas = Overlord.Instance.MainGameCanvas.transform;
        TableManager.BetSum.Show();
        betSum.DOMove(new Vector2(canvas.position.x, canvas.position.y + betSum.GetHeight()), DataValues.DEFAULT_ANIM_SPEED).OnComplete(SplitForNoOfWinners);
    }

    /// <summary>
    /// The pot splits into one part per winner, each flying to its winner's seat.
    /// </summary>
    public void SplitForNoOfWinners()
    {
        if (!this)
        {
            return;
        }

        RectTransform betSum = TableManager.BetSum.RectTransform;
        for (int i = 0; i < Match.Winners.Count; i++)
        {
            int winner = (int)Match.Winners[i];
            if (!IsSeat(winner))
            {
                continue;
            }

            GameObject part = Instantiate(betSum.gameObject, betSum.parent);
            part.transform.position = betSum.position;
            part.transform.DOMove(SeatsManager.GetSeatPosition(winner), DataValues.DEFAULT_ANIM_SPEED).SetEase(Ease.InOutQuad).OnComplete(() => Destroy(part));
        }

        TableManager.BetSum.Hide();
        betSum.position = _betSumPosition;
    }

    #endregion

    #region UI States

    public void ChangeUIStateToWin()
    {
        ChangeUIState(UIState.WIN);
    }

    public void ChangeUIStateToNone()
    {
        ChangeUIState(UIState.NONE);
    }

    /// <summary>
    /// The state's screen enters; the others leave.
    /// </summary>
    private void ChangeUIState(UIState state)
    {
        _uiState = state;
        Log("UI state: " + _uiState);

        foreach (KeyValuePair<UIState, ScreenUI> screen in Screens)
        {
            if (screen.Key == state)
            {
                screen.Value.EnterViewport();
            }
            else if (screen.Value.gameObject.activeSelf)
            {
                screen.Value.ExitViewport();
            }
        }
    }

    private void OnBackButton(object arg0)
    {
        ChangeUIStateToNone();
    }

    /// <summary>
    /// Escape: the open screen's back, or with none open, the confirmation to leave.
    /// </summary>
    private void HandleBackButton()
    {
        ScreenUI screen = null;
        if (Screens.TryGetValue(_uiState, out screen) && screen.gameObject.activeSelf)
        {
            screen.HandleBack();
        }
        else
        {
            ChangeUIState(UIState.CONFIRM_SWITCH);
        }
    }

    #endregion

    #region Clean Up

    /// <summary>
    /// Leaving the table: timers, animations, the board and the seats are cleared.
    /// </summary>
    public void CleanUpClient()
    {
        StopAllCoroutines();
        _countdown = null;
        HiResScreenShots.OnScreenShot -= OnReportScreenShot;
        ResetClientToStartGameData();
        _discards.Clear();
        SeatsManager.CleanAllSeats();
        CurrentInGameState = InGameStateHandler.InGameState.IDLE;
    }

    public void ClearMatchData()
    {
        Overlord.Instance.Clear_GameData();
    }

    /// <summary>
    /// Table, seats and board as before a hand.
    /// </summary>
    private void ResetTableForNewHand()
    {
        ResetClientToStartGameData();
        _discards.Clear();
        SeatsManager.ResetAllSeats();
        TableManager.SetTableToDefault();
        if (AnimationManager.Instance != null)
        {
            AnimationManager.Instance.ResetCachedStackedPieces();
        }
        TableManager.BetSum.RectTransform.DOKill();
        TableManager.BetSum.RectTransform.position = _betSumPosition;
        TableManager.BetSum.Hide();
        _remainingPieces = DataValues.TOTAL_NO_OF_PIECES;
        Match.ClientHasDrawnCard = false;
        Match.CanDeclareTrump = false;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// A new piece; one made in a container is only shown there: full scale, not draggable.
    /// </summary>
    public static PieceScript NewPiece(int pieceCode, Transform container = null)
    {
        PieceScript piece = Instantiate(Overlord.PrefabData.PiecePrefab, container).GetComponent<PieceScript>();
        if (container != null)
        {
            piece.transform.localScale = Vector3.one;
            piece.IsDraggable = false;
        }
        piece.PieceCode = pieceCode;
        return piece;
    }

    /// <summary>
    /// A piece for the discard pile, shown flying in from the seat that discarded it (0 for none).
    /// </summary>
    private void AddDiscard(int pieceCode, int seat)
    {
        PieceScript piece = NewPiece(pieceCode);
        piece.IsDraggable = false;
        piece.PickUpDiscarded.OnClick = OnDiscardedPieceClick;
        TableManager.DiscardsZone.AddPiece(piece);
        _discards.Add(piece);

        if (!IsSeat(seat))
        {
            return;
        }

        SeatDiscard seatDiscard = SeatsManager.GetSeatAt(seat).SeatDiscard;
        seatDiscard.DiscardPiece.PieceCode = pieceCode;
        seatDiscard.DiscardPiece.Show();

        if (AnimationManager.Instance != null)
        {
            AnimationManager.Instance.StartAnimateDiscard(piece, piece.RectTransform.localScale, seatDiscard.GetPieceHolderPosition(), piece.RectTransform.position,
                piece.Hide, null, () =>
                {
                    if (piece && _discards.Contains(piece))
                    {
                        piece.Show();
                    }
                });
        }
    }

    private PieceScript FindDiscard(int pieceCode)
    {
        for (int i = 0; i < _discards.Count; i++)
        {
            if (_discards[i] != null && _discards[i].PieceCode == pieceCode)
            {
                return _discards[i];
            }
        }
        return null;
    }

    private void RemoveDiscardsFrom(int index)
    {
        RemoveDiscards(_discards.GetRange(index, _discards.Count - index));
    }

    private void RemoveDiscards(List<PieceScript> pieces)
    {
        for (int i = 0; i < pieces.Count; i++)
        {
            if (pieces[i] != null)
            {
                pieces[i].Hide();
            }
            _discards.Remove(pieces[i]);
        }
    }

    private void SetRemainingPieces(int remainingPieces)
    {
        _remainingPieces = Mathf.Max(remainingPieces, 0);
        TableManager.SetRemainingStackedPieces(_remainingPieces);
    }

    /// <summary>
    /// Whether the start cards hold the trump's pair: the same number and colour as the trump.
    /// </summary>
    private bool HoldsTrumpPair(ArrayList cards)
    {
        int trump = Match.TrumpCardCode;
        if (cards == null || trump <= 0 || Util.CardIsJolly(trump))
        {
            return false;
        }

        for (int i = 0; i < cards.Count; i++)
        {
            int card = (int)cards[i];
            if (card != trump && !Util.CardIsJolly(card) && Util.GetCardNumber(card) == Util.GetCardNumber(trump) && Util.GetCardColor(card) == Util.GetCardColor(trump))
            {
                return true;
            }
        }
        return false;
    }

    private bool IsOnBoard(PieceScript piece)
    {
        return piece != null && piece.BoardParent != null && piece.BoardParent.PieceList.Contains(piece);
    }

    private int GetPendingMeldPoints()
    {
        int points = 0;
        for (int i = 0; i < _boardStatus.PendingMelds.Count; i++)
        {
            points += Util.GetMeldPoints(_boardStatus.PendingMelds[i]);
        }
        return points;
    }

    private ArrayList GetLineCodes(MeldLine line)
    {
        List<PieceScript> pieces = new List<PieceScript>();
        for (int i = 0; i < line.Content.childCount; i++)
        {
            PieceScript piece = line.Content.GetChild(i).GetComponent<PieceScript>();
            if (piece != null)
            {
                pieces.Add(piece);
            }
        }
        return Util.GetArrayListFromList(pieces);
    }

    /// <summary>
    /// Board pieces dropped on the line are steals.
    /// </summary>
    private void HookMeldLine(MeldLine line)
    {
        if (line != null)
        {
            line.OnElementDropped.AddListener(eventStruct => OnPieceDroppedOnMeldLine(line, eventStruct));
        }
    }

    /// <summary>
    /// On the client's turn with its piece: Meld, or Done while melding, and Declare trump while the
    /// trump's pair may still be shown.
    /// </summary>
    private void ShowAllowedMeldOptions()
    {
        if (TableManager == null || TableManager.MeldOptions == null || CurrentInGameState != InGameStateHandler.InGameState.DISCARD || !ConfirmClientTurn())
        {
            return;
        }

        MeldOptions meldOptions = TableManager.MeldOptions;
        if (ClientMeldingPhase)
        {
            meldOptions.DoneMeldButtonTextPair.Show();
        }
        else
        {
            meldOptions.MeldButtonTextPair.Show();
        }

        if (Match.CanDeclareTrump && meldOptions.CanDeclareTrump)
        {
            meldOptions.DeclareTrumpButtonTextPair.Show();
        }
        else
        {
            meldOptions.DeclareTrumpButtonTextPair.Hide();
        }
    }

    private void StartCountdown(int seconds, System.Action onEnd = null)
    {
        if (_countdown != null)
        {
            StopCoroutine(_countdown);
        }
        _countdown = StartCoroutine(Countdown(seconds, onEnd));
    }

    private IEnumerator Countdown(int seconds, System.Action onEnd)
    {
        Util.ShowObject(CountdownDisplay.gameObject);
        for (int i = seconds; i > 0; i--)
        {
            CountdownDisplay.text = i.ToString();
            yield return new WaitForSeconds(1.0f);
        }
        _countdown = null;
        Util.HideObject(CountdownDisplay.gameObject);
        if (onEnd != null)
        {
            onEnd();
        }
    }

    private void HideCountdown()
    {
        if (_countdown != null)
        {
            StopCoroutine(_countdown);
            _countdown = null;
        }
        Util.HideObject(CountdownDisplay.gameObject);
    }

    private void Notify(string term)
    {
        if (InstructionsManager.Instance != null)
        {
            LocalEventDispatcher.DispatchEvent_NotifyMessage(InstructionsManager.Instance.GetGreenInstructions(term));
        }
    }

    private void Log(object obj)
    {
        Util.Log("GameGUI " + obj);
    }

    #endregion
}
