/*
 * Drives the main menu: login input, server events and lobby start-up are turned into a current
 * UIState, and each frame the screen mapped to that state is shown while the others are hidden.
 * Event handlers registered in Awake and the public button methods only set CurrentUiState. Update
 * then compares it with PreviousUiState and swaps screens once per change, unless the static
 * IsLocked flag is set. Login paths send credentials through AdvancedConnector and open a fake
 * loading overlay that falls back to login on time-out. INIT_LOBBY runs InitLobby, which resets
 * the lobby screens, gates ads and queues start-up steps ending in LobbyInitComplete.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using Facebook.Unity;
using I2.Loc;
using TMPro;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuGUI : MonoBehaviour
{
	/// <summary>
	/// Cached scene instance, filled by the Instance getter on first access.
	/// </summary>
	private static MainMenuGUI _instance = null;

	public GameObject LiveCredentials;
	public GameObject TestCredentials;
	public InputField Host;
	public InputField Port;
	public InputField IdInputField;
	public InputField TokenInputField;
    public EasyLoginBtn Login_live_41;
    public EasyLoginBtn Login_live_49;
    public EasyLoginBtn Login_test_41;
    public EasyLoginBtn Login_test_70;
    private FacebookWrapper _facebookManager;

    private Sequence _actionSequence;

    private LoginScreenUI _loginScreen;
    private LobbyScreenUI _lobbyScreen;

    public RectTransform MainCanvas;

    private LockScreenUI _lockScreen;
    private LoadingScreenUI _loadingScreen;
	
    /// <summary>
    /// Static, so it is shared by every instance; while true, Update skips HandleStates and screen
    /// switching pauses even though CurrentUiState still changes.
    /// </summary>
    private static bool _isLocked;

    /// <summary>
    /// Only LOGIN and LOBBY get entries, so any other current state hides both screens and ignores
    /// the back button.
    /// </summary>
    private Dictionary<UIState, ScreenUI> _states;

    public enum UIState
    {
        INTRO,
        LOGIN,
        LOBBY,
        LOADING,
        LOCK,
        GAME,
        EMPTY,
    }
    /// <summary>
    /// Both states start as EMPTY, so HandleStates does nothing until Init or ChangeUIState sets a
    /// different current state.
    /// </summary>
    private UIState _currentUIState = UIState.EMPTY;
    private UIState _previousUIState = UIState.EMPTY;

    private float _dailyBonusTimer = 0;

    /// <summary>
    /// Guards against sending a second join request while one is outstanding; see QuickJoinRoom and
    /// OnJoinRoom.
    /// </summary>
    private bool _requestedRoomJoin;

    /// <summary>
    /// Set false in Awake and true only by LobbyInitComplete, at the end of the lobby start-up
    /// sequence.
    /// </summary>
    private static bool _isInit;

	public UIState PreviousUiState
	{
		get { return _previousUIState; }
		set { _previousUIState = value; }
	}

	public UIState CurrentUiState
	{
		get { return _currentUIState; }
		set { _currentUIState = value; }
	}

	public static MainMenuGUI Instance
	{
		get
		{
			if (_instance == null)
			{
				// FindObjectOfType returns null when no MainMenuGUI exists in the loaded scenes,
				// so callers get null and the lookup is retried on the next access.
				_instance = FindObjectOfType<MainMenuGUI>();
			}
			return _instance;
		}
	}

    public static bool IsLocked
    {
	    get { return _isLocked; }
	    set { _isLocked = value; }
    }

    public LockScreenUI LockScreen
    {
	    get
	    {
		    if (_lockScreen == null)
		    {
			    // Pulled from Overlord on first use and cached; assigning through the setter
			    // overrides the cached screen. LoadingScreen and FacebookManager below follow the
			    // same pattern.
			    _lockScreen = Overlord.Instance.LockScreen;
		    }

		    return _lockScreen;
	    }
	    set { _lockScreen = value; }
    }

    public LoadingScreenUI LoadingScreen
    {
	    get
	    {
		    if (_loadingScreen == null)
		    {
			    _loadingScreen = Overlord.Instance.LoadingScreen;
		    }

		    return _loadingScreen;
	    }
	    set { _loadingScreen = value; }
    }

    public FacebookWrapper FacebookManager
    {
	    get
	    {
		    if (_facebookManager == null)
		    {
			    _facebookManager = Overlord.Instance.FacebookManager;
		    }

		    return _facebookManager;
	    }
	    set { _facebookManager = value; }
    }

    public LoginScreenUI LoginScreen
    {
	    get
	    {
		    if (_loginScreen == null)
		    {
			    // Unlike the Overlord-backed screens, the login and lobby screens are searched for
			    // in the scene.
			    _loginScreen = FindObjectOfType<LoginScreenUI>();
		    }

		    return _loginScreen;
	    }
	    set { _loginScreen = value; }
    }

    public LobbyScreenUI LobbyScreen
    {
	    get
	    {
		    if (_lobbyScreen == null)
		    {
			    _lobbyScreen = FindObjectOfType<LobbyScreenUI>();
		    }

		    return _lobbyScreen;
	    }
	    set { _lobbyScreen = value; }
    }

    public Dictionary<UIState, ScreenUI> States
    {
	    get
	    {
		    if (_states == null)
		    {
			    // Built once, on first access; the Add calls cannot collide because the two keys
			    // differ and the dictionary is only created while _states is null.
			    AssertStates();
			
			    _states = new Dictionary<UIState, ScreenUI>();
			    _states.Add(UIState.LOGIN, LoginScreen);
			    _states.Add(UIState.LOBBY, LobbyScreen);
		    }
		
		    return _states;
	    }
	    set { _states = value; }
    }

    public static bool IsInit
    {
	    get { return _isInit; }
	    set { _isInit = value; }
    }

    public bool RequestedRoomJoin
    {
	    get { return _requestedRoomJoin; }
	    set { _requestedRoomJoin = value; }
    }

    #region INIT

	private void AssertStates()
	{
		Log("AssertStates...");
	}
    #endregion

    #region Monos
    private void Awake()
    {
        Log("Awake");

        IsInit = false;

        // All four error events share OnError, which sends the menu back to the lobby state.
        EventManager.AddEventListener(EventManager.JOIN_ROOM, OnJoinRoom);
        EventManager.AddEventListener(EventManager.ERROR_E007, OnError);
        EventManager.AddEventListener(EventManager.ERROR_E009, OnError);
        EventManager.AddEventListener(EventManager.ERROR_E011, OnError);
        EventManager.AddEventListener(EventManager.ERROR_E012, OnError);

        EventManager.AddEventListener(EventManager.SHUT_DOWN, OnShutdown);

        EventManager.AddEventListener(EventManager.INIT_LOBBY, OnInitLobby);

        EventManager.AddEventListener(EventManager.MENU_TO_LOGIN, OnMenuToLogin);
        EventManager.AddEventListener(EventManager.REWARD_MONEY, OnProfileChipsUpdate);
        EventManager.AddEventListener(EventManager.REWARD_SYNEVO, OnProfileSynevoUpdate);
    }

    private void OnMenuToLogin(object arg0)
    {
	    ChangeUIStateToLoggin();
    }

    private void OnShutdown(object arg0 = null)
    {
	    Overlord.Instance.CheckForShutDown();
    }

    private void OnInitLobby(object arg0)
    {
	    InitLobby();
    }

    private void OnError(object arg0)
    {
	    ChangeUIStateToLobby();
    }

    public void Init()
    {
	    Log("Init");
	    // Setting LOGIN here makes the next Update show the login screen, because PreviousUiState
	    // is still EMPTY.
	    CurrentUiState = UIState.LOGIN;
    }

    private void OnProfileSynevoUpdate(object arg0)
    {
        // arg0 must be a CMessageSynevoBonus. The direct cast throws on any other type.
        LocalUserData.SynevoValue = ((com.renredex.goxlib.messages.rummyboard.CMessageSynevoBonus)arg0).synevo_total;
        LobbyScreen.ProfileScreen.UpdateSynevoDisplay();
    }

    private void OnProfileChipsUpdate(object arg0)
    {
        // The cast throws unless arg0 is a CMessageMoneyBonus. The chips display is refreshed from
        // the public profile rather than from money_total directly.
        LocalUserData.MoneyValue = ((com.renredex.goxlib.messages.rummyboard.CMessageMoneyBonus)arg0).money_total;
        LobbyScreen.ProfileScreen.UpdateChipsDisplay(LocalUserData.UserPublicProfile);
    }

    private void Start()
    {
	    Log("Start");
	    // The placeholder always shows the default ID and token, and the fields themselves are
	    // filled only when the user has not already typed something.
	    IdInputField.placeholder.GetComponent<Text>().text = Overlord.Instance.ID;
	    TokenInputField.placeholder.GetComponent<Text>().text = Overlord.Instance.SYNEVO_TOKEN;

	    if (string.IsNullOrEmpty(IdInputField.text))
	    {
		    IdInputField.text = Overlord.Instance.ID;
	    }

	    if (string.IsNullOrEmpty(TokenInputField.text))
	    {
		    TokenInputField.text = Overlord.Instance.SYNEVO_TOKEN;
	    }
    }
    #endregion  

    #region Lobby/Login Generics

    public void ShowDev()
    {
	    Util.Log("Preparing connection to test...");
	    LiveCredentials.gameObject.SetActive(false);
	    // Hides the live credentials panel and copies the ID and token from the Login_test_70
	    // button into the login fields.
	    TestCredentials.gameObject.SetActive(true);

        // Appending string.Empty turns a null text into "", so the input field never receives
        // null.
        IdInputField.text = Login_test_70.Login_ID_Value.text + string.Empty;
        TokenInputField.text = Login_test_70.Login_TKN_Value.text + string.Empty;

		Util.Log("ID: " + IdInputField.text);
    }

    public void ShowLive()
    {
	    Util.Log("Preparing connection to live...");
	    LiveCredentials.gameObject.SetActive(true);
	    TestCredentials.gameObject.SetActive(false);

        IdInputField.text = Login_live_49.Login_ID_Value.text + string.Empty;
        TokenInputField.text = Login_live_49.Login_TKN_Value.text + string.Empty;

        Util.Log("ID: " + IdInputField.text);
    }

    public void ShowSynevoBox()
    {
	    Util.Log("Preparing connection to live...");
	    LiveCredentials.gameObject.SetActive(false);
	    TestCredentials.gameObject.SetActive(true);

        IdInputField.text = Login_test_70.Login_ID_Value.text + string.Empty;
        TokenInputField.text = Login_test_70.Login_TKN_Value.text + string.Empty;

        Util.Log("ID: " + IdInputField.text);
    }

    public void GetLastConnected()
    {
	    // A stored host matching no case leaves CurrentHost and CurrentTcpPort unchanged and shows
	    // neither credentials panel.
	    switch (Overlord.Instance.STORED_HOST)
	    {
		    case "wss.lobby-server.example":
			    AdvancedConnector.CurrentHost = "wss.lobby-server.example";
			    AdvancedConnector.CurrentTcpPort = DataValues.PORT_TCP_LIVE;
			    ShowLive();
			    break;
		    case DataValues.HOST_DEV:
			    AdvancedConnector.CurrentHost = DataValues.HOST_DEV;
			    AdvancedConnector.CurrentTcpPort = DataValues.PORT_TCP_DEV;
			    ShowDev();
			    break;
		    case DataValues.HOST_GOXBOX:
			    AdvancedConnector.CurrentHost = DataValues.HOST_GOXBOX;
			    // This host uses a literal port, while the other two cases take theirs from
			    // DataValues.
			    AdvancedConnector.CurrentTcpPort = 8443;
			    ShowSynevoBox();
			    break;
	    }
    }

    #endregion

    #region PUBLIC METHODS (Screen Switch)

	public void ChangeUIStateToLobby()
	{
		ChangeUIState(UIState.LOBBY);
	}

	public void ChangeUIStateToLoggin()
	{
		// The loading overlay is stopped first so it does not stay over the login screen after a
		// time-out or a MENU_TO_LOGIN event.
		StopFakeLoading();
		ChangeUIState(UIState.LOGIN);
	}

	public void ChangeUIState(UIState uiState)
	{
		// Only records the state; the screens change on the next Update through HandleStates, and
		// not at all while IsLocked is true.
		CurrentUiState = uiState;

		Log("STATE CHANGED: " + CurrentUiState);
	}

	#endregion

    #region Login

	public void LoginAsGuest()
	{
		Log("Logging in as guest...");
		ChangeUIState(UIState.LOADING);
		AdvancedConnector.Instance.LoginAsGuest();
		// ChangeUIStateToLoggin is handed to the loading screen as its time-out callback, so a
		// login that never completes returns to the login screen.
		StartFakeLoading(ChangeUIStateToLoggin);
	}

	public void Login()
	{
		Login(IdInputField.text, TokenInputField.text);
	}

    public void Login(string id, string token)
    {
	    Log("Logging in...");
	    string _id = id;
	    string _token = token;

	    // An empty or null ID or token falls back to the Overlord default; for example Login("",
	    // "abc") sends Overlord.Instance.ID with token "abc".
	    if (string.IsNullOrEmpty(_id))
	    {
		    _id = Overlord.Instance.ID;
	    }

	    if (string.IsNullOrEmpty(_token))
	    {
		    _token = Overlord.Instance.SYNEVO_TOKEN;
	    }

	    AdvancedConnector.Instance.Login(_id, _token);
        // Unlike LoginAsGuest, this overload does not set the LOADING state first, so the current
        // screen stays mapped while the overlay shows.
        StartFakeLoading(ChangeUIStateToLoggin);
    }

    [ContextMenu("StartFakeLoading")]
	public void StartFakeLoading(System.Action OnTimeOut = null)
	{
		Log("StartFakeLoading...");
		// The overlay is brought on screen before its progress starts, and StopFakeLoading
		// reverses the two steps in the opposite order.
		LoadingScreen.EnterViewport();
		LoadingScreen.StartFakeLoading(OnTimeOut);
	}

	[ContextMenu("StopFakeLoading")]
	public void StopFakeLoading()
	{
		Log("StartFakeLoading...");
		LoadingScreen.StopFakeLoading();
		LoadingScreen.ExitViewport();
	}

	
	#endregion

    #region HANDLERS

    private void Update()
    {
        // Escape is read every frame, even while IsLocked stops state handling.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
	        HandleBackButton();
        }

        if (!IsLocked)
        {
	        HandleStates();
        }
    }

    private void HandleBackButton()
    {
	    // A fatal lock screen swallows the back key entirely; a visible non-fatal one is closed
	    // instead of passing the key to the current screen.
	    if (Overlord.Instance.LockScreen.CurrentBehavior == LockScreenUI.ErrorBehaviors.FATAL)
	    {
		    return;
	    }

	    if (Overlord.Instance.LockScreen.Visible)
	    {
		    Overlord.Instance.LockScreen.ExitViewport();
	    }
	    else
	    {
		    HandleBack();
	    }
    }

    private void HandleBack()
    {
        ScreenUI screen;
	    // States other than LOGIN and LOBBY have no screen, so Escape does nothing in them.
	    if (States.TryGetValue(CurrentUiState, out screen))
	    {
		    screen.HandleBack();
	    }
    }

    public void QuitApp()
    {
	    Log("Application Quit!");
        Application.Quit();
    }

    public void Lock()
    {
	    // Only shows the lock screen; it does not set IsLocked, which is what pauses HandleStates.
	    LockScreen.EnterViewport();
    }

    public void UnLock()
    {
	    LockScreen.ExitViewport();
    }

    public void HandleStates()
    {
	    // Runs only once per state change, because PreviousUiState is updated afterwards. For
	    // example, going from LOGIN to LOADING exits both the login and the lobby screens, since
	    // LOADING has no entry.
	    if (PreviousUiState != CurrentUiState)
	    {
		    foreach (var screen in States)
		    {
			    if (screen.Key != CurrentUiState)
			    {
				    screen.Value.ExitViewport();
			    }
			    else
			    {
				    screen.Value.EnterViewport();
			    }
		    }

		    PreviousUiState = CurrentUiState;
	    }
    }
    
    #endregion

    #region JOIN ROOM

    public void QuickJoinRoom()
    {
	    Log("|| JOIN ROOM TRIGGERED! : RANDOM || ");
	    Log("|| JOIN ROOM || already requested? " + RequestedRoomJoin);

	    // Once a request has been sent, this class never clears the flag, so later quick or listed
	    // joins return early until RequestedRoomJoin is reset through its setter.
	    if (RequestedRoomJoin)
	    {
		    return;
	    }

	    RequestedRoomJoin = true;
	    // Room ID 0 becomes family -1 in JoinRoom.
	    JoinRoom(0);
    }

    private void OnJoinRoom(object arg0)
    {
	    // arg0 must be a RoomEntry; 'as' yields null for any other type, and room.GetID() in the
	    // log line then throws.
	    RoomEntry room = arg0 as RoomEntry;

	    Log("|| JOIN ROOM TRIGGERED! : " + room.GetID() + " || LocalUserData.MoneyValue: " + LocalUserData.MoneyValue + " " +
	        "room.MinimumCost: " + room.GetMinimumCost());

	    Log("|| JOIN ROOM || already requested? " + RequestedRoomJoin);

	    if (RequestedRoomJoin)
	    {
		    return;
	    }

	    // The room is refused when the user's money is strictly below its minimum cost, in which
	    // case the insufficient-funds event opens the shop on its chips section. Equal money is
	    // enough.
	    if (LocalUserData.MoneyValue < room.GetMinimumCost())
	    {
		    Log("Not Enough Moneyz");
		    RequestedRoomJoin = false;
		    LocalEventDispatcher.DispatchEvent_InsufficientFunds(SynevoShopScreenUI.SynevoShopSection.CHIPS);
	    }
	    else
	    {
		    RequestedRoomJoin = true;
		    JoinRoom(room.GetID());
	    }
    }

    private void JoinRoom(int id)
    {
        Log("JOIN REQUEST | Room ID: " + id);

        // Switching to LOADING hides both mapped screens on the next Update while the request is
        // in flight.
        ChangeUIState(UIState.LOADING);

        com.renredex.goxlib.model.rummyboard.CReqdataQuickJoin msg = new com.renredex.goxlib.model.rummyboard.CReqdataQuickJoin {
            family = id - 1
        };

        AdvancedConnector.Instance.SendRequest(com.renredex.goxlib.model.rummyboard.CReqdataQuickJoin.COMMAND_NAME, msg);
    }
    #endregion

    public RoomEntry GetRoomWithIndex(int roomIndex)
    {
	    // Assumes the LOBBY entry is a LobbyScreenUI and its ROOMS state is a RoomsScreenUI;
	    // either 'as' cast yields null otherwise, and the call throws.
	    return (((States[UIState.LOBBY] as LobbyScreenUI).States[LobbyScreenUI.LobbyState.ROOMS] as RoomsScreenUI).GetRoomWithIndex(roomIndex));
    }

    public void Logout()
    {
	    AdvancedConnector.Instance.Logout();
    }

    #region FACEBOOK

    public void LoginFacebook()
    {
	    FacebookManager.FacebookConnect();
    }

    #endregion

    #region Lobby Sequencing

    public void InitLobby()
    {
		Log("InitLobby!");

		// Resets the reconnect tag, then lets Overlord check for a pending shutdown before the
		// lobby screens are rebuilt.
		Overlord.RECONNECT_DEBUG_TAG = String.Empty;

		OnShutdown();

        LobbyScreen.RoomsScreen.ExitViewport();
        // Passing null to the display and leaderboard handlers resets those screens without a
        // server message.
        LobbyScreen.RoomsScreen.OnCMessageLobbyDisplay(null);
        LobbyScreen.LeaderboardsScreen.OnLeaderboardsDemandUpdate(null);

        LobbyScreen.ProfileScreen.SelectedProfile = LocalUserData.UserPublicProfile;
        LobbyScreen.ProfileScreen.ExtractDataLocalUser();
        LobbyScreen.InitOffers();
        LobbyScreen.DailyBonusManager.CheckValidUser();
        LobbyScreen.DailyBonusManager.CheckValidReward();

		RequestInterstitialAndShowIfReturningFromGame();
		RequestAndShowBannerAdIfGuest();

        // The sequence runs its steps after this call returns, so the switch to the lobby state
        // below happens before the tutorial, the loading stop and the rate popup.
        InitLobbySequence();

        ChangeUIStateToLobby();
	}

	private void RequestAndShowBannerAdIfGuest()
	{
		Log("RequestAndShowBannerAdIfGuest...!");

		// The banner is requested only when user data exists and the user is a guest.
		if (!LocalUserData.IsNotNull)
		{
			return;
		}

		if (!LocalUserData.IsGuest)
		{
			return;
		}

        Overlord.Instance.RequestAndShowBannerAd();
	}

    private void FyberIntegrationAnalysis()
	{
		Log("FyberIntegrationAnalysis...");
	}

	private void FyberStartIntegrationTestSuite()
	{
		Log("FyberIntegration ShowTestSuite...");
	}

	private IEnumerator RequestStartingBanner()
	{
		yield return new WaitForSeconds(10);
	}

	private void InitLobbySequence()
	{
        // Steps run in the listed order and LobbyInitComplete is called when all have finished;
        // StopFakeLoading is the only step given the extra 1.0f argument.
        Overlord.Instance.LobbyActionSequencer.CreateSequence(
			SequenceActionData.CreateSequenceActionData(ShowTutorialIfFirstTIme),
			SequenceActionData.CreateSequenceActionData(1.0f, StopFakeLoading),
			SequenceActionData.CreateSequenceActionData(UpdateLoadingProgressToFull),
			SequenceActionData.CreateSequenceActionData(CenterLobbyScrollButtons),
			SequenceActionData.CreateSequenceActionData(ShowRateAppPopUp)
			, LobbyInitComplete);
	}

	private void CheckPendingPurchasses()
	{
        Log("CheckPendingPurchasses...");

        if (LocalUserData.IsNotNull)
        {
			//Update currencies from store
            if (LocalUserData.PendingMoney != null)
            {
                LocalEventDispatcher.DispatchEvent_RewardMoney();
            }
            else if (LocalUserData.PendingSynevo != null)
            {
                LocalEventDispatcher.DispatchEvent_RewardSynevo();
            }
		}
	}

	private void UpdateCurrencies()
	{
		LocalEventDispatcher.DispatchEvent_UpdateChips(LocalUserData.MoneyValue);
		LocalEventDispatcher.DispatchEvent_UpdateSynevo(LocalUserData.SynevoValue);
	}

    private void ShowRateAppPopUp()
    {
        Log("ShowRateAppPopUp...");

        if (!LocalUserData.IsNotNull)
        {
            return;
        }

        if (LocalUserData.IsGuest)
        {
            return;
        }

        // The game count must be strictly above the threshold. HasRatedApp holds the codes written
        // by OnRatePopUpClose, and any value outside -1, 0, 1 and 2 shows nothing.
        if (LocalUserData.UserPublicProfile.games > DataValues.RATE_APP_GAMES_THRESHHOLD)
        {
            //User has played enough games to be asked for a Rate us
            Log("User played enough games to ask for rating!");
            switch(Overlord.Instance.HasRatedApp)
		    {
			    case -1://Not yet asked
				    Log("Not rated yet.. showing popup");
				    CreateRateAppPopup();
				    break;
				case 2://Has Rated
                    Log("Already rated! no need to ask again");
					break;
				case 1://Reminder Set
                    Log("Rating reminder set! " + Overlord.Instance.ReminderRateApp);
					// Compares whole elapsed days, fractions included, with the threshold; for
					// example, a reminder set 8.5 days ago against a threshold of 7 gives 8.5 > 7,
					// so the popup shows again.
					if((DateTime.Now-Overlord.Instance.ReminderRateApp).TotalDays>DataValues.RATE_US_DAYS_THRESHHOLD){
                        Log("Rating reminder's time is up! Asking to rate again!");
                        CreateRateAppPopup();
					}
					break;
			    case 0://Has Declined
				    Log("Already asked! user declined and wont ask again to avoid peskering.");
				    break;
            }
        }
    }

	private void CreateRateAppPopup()
	{
		Log("CreateRateAppPopup...");

        string message = string.Empty;
        // Falls back to fixed English text when the localization term is missing, and likewise for
        // the title below.
        if (!LocalizationManager.TryGetTermTranslation(DataValues.STR_RATE_US, out message))
        {
            message = "If you enjoyed the game please rate us and leave a comment!";
        }

        string title = string.Empty;
        if (!LocalizationManager.TryGetTermTranslation(DataValues.STR_RATE_US_TITLE, out title))
        {
            title = "Rate Us";
        }

        // The store link is the market URL prefix followed by this app's package identifier.
        string storeLink =DataValues.MARKET_GOOGLE_URL + Application.identifier;

        AndroidRateUsPopUp aPopUp = AndroidRateUsPopUp.Create(title, message, storeLink);
        // The popup's result is reported through OnRatePopUpClose, which stores the code later
        // read by ShowRateAppPopUp.
        aPopUp.ActionComplete += OnRatePopUpClose;
	}
    
	private void OnRatePopUpClose(AndroidDialogResult result)
    {
	    // Maps the buttons to the codes checked by ShowRateAppPopUp: rated 2, remind 1, declined
	    // 0. Any other result leaves HasRatedApp unchanged.
	    switch(result)
		    {
			    case AndroidDialogResult.RATED://Rate Button Pressed
				    Log("RatePopup RATED button pressed");
				    Overlord.Instance.HasRatedApp = 2;
				    break;
				case AndroidDialogResult.REMIND://Remind Button Pressed
                    Log("RatePopup REMIND button pressed");
					Overlord.Instance.HasRatedApp = 1;
				    break;
			    case AndroidDialogResult.DECLINED://Decline Button Pressed
				    Log("RatePopup DECLINED button pressed");
				    Overlord.Instance.HasRatedApp = 0;
				    break;
		    }
    }

    private void UpdateLoadingProgressToFull()
	{
		LoadingScreen.UpdateProgressBar(1);
	}

	private void ShowTutorialIfFirstTIme()
	{
		// The welcome flag is set right after the tutorial event is dispatched, so the tutorial
		// shows only on the first lobby entry.
		if (!Overlord.Get_HasSeenTutorialWelcome())
		{
			ShowTutorial();
			Overlord.Set_HasSeenTutorialWelcome();
		}
	}

	public void ShowTutorial()
	{
        LocalEventDispatcher.DispatchEvent_Tutorial();
	}

	private void LobbyInitComplete()
	{
        // Marks start-up as finished before pending store purchases are turned into reward events.
        IsInit = true;

        CheckPendingPurchasses();
		Util.Log("LOBBY SEQUENCE COMPLETE");
	}

	private void CenterLobbyScrollButtons()
	{
		// Raises the frame rate before starting the scroll-centering coroutine through Util, so
		// the coroutine does not depend on this component being active.
		Overlord.Instance.FrameRateManager.SetFrameRateToMax();
        Util.GlobalStartCoroutine(LobbyScreen.CustomScrollArea.CenterSecondScrollItemEnumerator(2));
	}
    #endregion

    #region Ads Manager Generics

    private void RequestInterstitialAndShowIfReturningFromGame()
	{
		Log("RequestInterstitialAndShowIfReturningFromGame...!");

		// Three gates must all pass: ads enabled, user data present, and the user coming back from
		// the game scene.
		if (!Overlord.OverlordData.ENABLE_ADS)
		{
			Log("------------------------------------");
			Log("-----        ADS DISABLED        ---");
			Log("------------------------------------");
			return;
		}

		if (!LocalUserData.IsNotNull)
		{
			return;
		}

		if (!Overlord.UserWasInGameScene())
		{
			return;
		}

		Overlord.Instance.RequestThenShowInterstitial();
	}

	#endregion

    private void Log(object obj)
    {
        // Every message gets a fixed prefix and a fixed color so this class's logs can be told
        // apart.
        Util.Log("Main Menu GUI " + obj, "#42f4eeFF".FromHex());
    }

	public void Disconnect()
	{
		// Closes the socket connection directly through the connector's Sfs object, whereas Logout
		// goes through AdvancedConnector.Logout.
		AdvancedConnector.Instance.Sfs.Disconnect();
	}
}
