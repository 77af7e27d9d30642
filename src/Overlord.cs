/*
 * Acts as the app's long-lived controller: one instance survives scene loads, loads the shared
 * data assets, sets the language and registers every local and server event handler in Init, then
 * fetches the server address and required client version. Server extension responses arrive
 * through AdvancedConnector callbacks and are queued in SfsEventsQueue. Update hands at most one
 * queued event per frame to the handlers registered with SFSEventManager, and only while
 * SceneLoaded is true and the client is not marked disconnected. Logout, disconnect and shutdown
 * flows go through SceneBasedAction, which returns to the main menu scene first when the game
 * scene is active. Scene changes go through LoadSceneWithProgress, which clears SceneLoaded during
 * the load. In-game requests are sent through the connector together with the match token held in
 * MatchData.
 */
using com.renredex.goxlib.messages;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using Facebook.Unity;
using I2.Loc;
using RektTransform;
using SA.Common.Pattern;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Overlord : MonoBehaviour {
    public string ID = "70";
    public string SYNEVO_TOKEN = "1";

    public static Dictionary<int, string> PlayerChatUIDColors = new Dictionary<int, string>();

    /// <summary>
    /// Static backing fields are shared by every Overlord and outlive scene loads; the public
    /// properties below fill most of them lazily on first read.
    /// </summary>
    private static OverlordData _overlordData;
    private static SpriteData _spriteData;
    private static Overlord _instance;
    private static CItemS _itemPurchased;
    private static AdvancedConnector _sfsConnector;
    private static int _token;
    private static Dictionary<string, string> _currentLanguagesDictionary = null;
    private static bool _soundsToggle = false;
    private static bool _vibrationsToggle = false;
    private static PrefabData _prefabData;
    private static AudioData _audioData;
    private static bool _debugRobotInit = false;
    private static CMessageSessionStart _sessionStartData;

    private static Dictionary<string, SchemeTag.TagActions> _appLinkTagsActionsDictionary;

    public static bool _sceneLoaded = false;

    private static List<CreditItemModel> _synevoPaymentsInfoArray;
    private static List<CreditItemModel> _chipsPaymentsInfoArray;
    public static InstructionObject LastNotice = new InstructionObject { InstructionType = InstructionsManager.InstructionType.GREEN, NotifMessage = string.Empty };

    /// <summary>
    /// Logs the host on every read and always returns the same literal; assigning to this property
    /// has no effect.
    /// </summary>
    public string STORED_HOST { get
        {
            string storedHost = "wss.gameserver.example";
            
            Log("Last Connected Server was: " + storedHost);
            return storedHost;
        }
        set { }
    }
    /// <summary>
    /// The asset is loaded on first read, using the asset name declared on the SpriteData type.
    /// Assigning null makes the next read load it again.
    /// </summary>
    public static SpriteData SpriteData
    {
        get
        {
            if (_spriteData == null) {
                _spriteData = AssetLoading.LoadAsset<SpriteData>(global::SpriteData.ASSET_NAME);
            }
            return _spriteData;
        }
        set
        {
            _spriteData = value;
        }
    }
    /// <summary>
    /// Loaded lazily on first read, the same way as SpriteData. Init reads the piece prefab's
    /// LayoutElement from here, so this asset must be loadable before Init runs.
    /// </summary>
    public static PrefabData PrefabData
    {
        get
        {
            if (_prefabData == null) {
                _prefabData = AssetLoading.LoadAsset<PrefabData>(global::PrefabData.ASSET_NAME);
            }
            return _prefabData;
        }
        set
        {
            _prefabData = value;
        }
    }
    /// <summary>
    /// Loaded lazily on first read, the same way as SpriteData. DebugMode, the ads check and the
    /// log-file check all read flags from this asset.
    /// </summary>
    public static OverlordData OverlordData
    {
        get
        {
            if (_overlordData == null) {
                _overlordData = AssetLoading.LoadAsset<OverlordData>(global::OverlordData.ASSET_NAME);
            }
            return _overlordData;
        }
        set
        {
            _overlordData = value;
        }
    }
    /// <summary>
    /// Loaded lazily on first read, the same way as SpriteData; Init calls DataLoaded on it after
    /// loading.
    /// </summary>
    public static AudioData AudioData
    {
        get
        {
            if (_audioData == null) {
                _audioData = AssetLoading.LoadAsset<AudioData>(global::AudioData.ASSET_NAME);
            }
            return _audioData;
        }
        set
        {
            _audioData = value;
        }
    }
    /// <summary>
    /// Stays null until SetLanguage runs from Init; after that it maps text tags to text for the
    /// selected language.
    /// </summary>
    public static Dictionary<string, string> CurrentLanguageDictionary
    {
        get { return _currentLanguagesDictionary; }
        set { _currentLanguagesDictionary = value; }
    }
    /// <summary>
    /// Searches the scene the first time it is read, and again whenever the cached object has been
    /// destroyed, because Unity's == null is true for destroyed objects. If several Overlords exist
    /// at that moment, whichever one the search returns becomes the instance, and Awake destroys
    /// the others.
    /// </summary>
    public static Overlord Instance
    {
        get
        {
            if (_instance == null) {
                _instance = FindObjectOfType<Overlord>();
            } 
            return _instance;
        }
    }
    /// <summary>
    /// Every assignment dispatches the item-purchase event, even when the same item is assigned
    /// again.
    /// </summary>
    public static CItemS ItemPurchased
    {
        get { return _itemPurchased; }
        set
        {
            _itemPurchased = value;
            LocalEventDispatcher.DispatchEvent_ItemPurchase(_itemPurchased);
        }
    }
    /// <summary>
    /// Reads the token from the current MatchData, so it throws while MatchData is null, for
    /// example after Clear_GameData. Only the in-game send methods use it.
    /// </summary>
    public static int TOKEN
    {
        get { return Instance.MatchData.Token; }
    }
    /// <summary>
    /// Instantiates the reward splash prefab on first read. Start hides it at once, and
    /// LoadSceneWithProgress and SendRequestDailyBonus will create it if it does not exist yet.
    /// </summary>
    public RewardAnimator RewardAnimator
    {
        get
        {
            if (_rewardAnimator == null) {
                _rewardAnimator = SRInstantiate.Instantiate(PrefabData.RewardCurrencySplahPrefab)
                    .GetComponent<RewardAnimator>();
            }
            return _rewardAnimator;
        }
        set
        {
            _rewardAnimator = value;
        }
    }
    /// <summary>
    /// Looks for the component on this same GameObject, not elsewhere in the scene.
    /// </summary>
    public FacebookWrapper FacebookManager
    {
        get
        {
            if (_facebookManager == null) {
                _facebookManager = GetComponent<FacebookWrapper>();
            }
            return _facebookManager;
        }
        set
        {
            _facebookManager = value;
        }
    }
    /// <summary>
    /// The first read on a device stores 1 under the key and returns false. Every later read finds
    /// the key and returns true, so SetFirstScreen skips the Facebook start only on the very first
    /// launch.
    /// </summary>
    public bool FirstFacebookLogin
    {
        get
        {
            if (PlayerPrefs.HasKey(_firstFacebookLoginKey)) {
                return PlayerPrefs.GetInt(_firstFacebookLoginKey) == 1;
            }
            PlayerPrefs.SetInt(_firstFacebookLoginKey, 1);
            return false;
        }
        
    }
    /// <summary>
    /// Holds a pending shutdown callback. CheckForShutDown runs it once and then clears it.
    /// </summary>
    public Action OnShutDownEventAction
    {
        get { return _onShutDownEventAction; }
        set { _onShutDownEventAction = value; }
    }
    /// <summary>
    /// Turning music off sets the volume to 0, stops the soundtrack and stores 0. Turning it on
    /// only restores the volume and stores it; this setter never starts playback. Needs Instance
    /// and its AudioManager to exist.
    /// </summary>
    public static bool MusicToggle
    {
        get
        {
            return _musicToggle;
        }
        set
        {
            _musicToggle = value;
            Instance.AudioManager.AudioSoundtrackSource.volume = _musicToggle ? DataValues.MAX_VOLUME_ALLOWED : 0;
            if (_musicToggle == false) {
                Instance.AudioManager.AudioSoundtrackSource.Stop();
            }
            PlayerPrefs.SetFloat(DataValues.MUSIC_PPREF_KEY, _musicToggle ? DataValues.MAX_VOLUME_ALLOWED : 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Changes only the effects source volume and stores it as a float preference, either
    /// MAX_VOLUME_ALLOWED or 0; sounds already playing are not stopped.
    /// </summary>
    public static bool SoundsToggle
    {
        get
        {
            return _soundsToggle;
        }
        set
        {
            _soundsToggle = value;
            Instance.AudioManager.AudioEffectsSource.volume = _soundsToggle ? DataValues.MAX_VOLUME_ALLOWED : 0;
            PlayerPrefs.SetFloat(DataValues.SOUNDS_PPREF_KEY, _soundsToggle ? DataValues.MAX_VOLUME_ALLOWED : 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Only stores the flag as 1 or 0; the device's vibration is not touched here.
    /// </summary>
    public static bool VibrationsToggle
    {
        get
        {
            return _vibrationsToggle;
        }
        set
        {
            _vibrationsToggle = value;
            PlayerPrefs.SetInt(DataValues.VIBRATIONS_PPREF_KEY, _vibrationsToggle ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public static bool DebugRobotInit
    {
        get { return _debugRobotInit; }
        set { _debugRobotInit = value; }
    }
    /// <summary>
    /// A reference assigned in the inspector is used as is; otherwise the scene is searched on
    /// first read.
    /// </summary>
    public MagnifyGlass MagnifyGlass
    {
        get
        {
            if (_magnifyGlass == null) {
                _magnifyGlass = FindObjectOfType<MagnifyGlass>();
            }
            return _magnifyGlass;
        }
        set
        {
            _magnifyGlass = value;
        }
    }
    /// <summary>
    /// Created on demand and kept until replaced. Assigning null makes the next read create a new,
    /// empty sequencer. The pieces and lobby sequencers below follow the same pattern.
    /// </summary>
    public ActionSequencer BetsAnimationSequencer
    {
        get
        {
            if (_betsAnimationSequencer == null)
            {
                _betsAnimationSequencer = new ActionSequencer();
            }
            return _betsAnimationSequencer;
        }
        set { _betsAnimationSequencer = value; }
    }
    public ActionSequencer PiecesAnimationSequencer
    {
        get
        {
            if(_piecesAnimationSequencer == null)
            {
                _piecesAnimationSequencer = new ActionSequencer();
            }
            return _piecesAnimationSequencer; 
        }
        set { _piecesAnimationSequencer = value;
        }
    }
    public ActionSequencer LobbyActionSequencer {
        get {
            if (_lobbyActionSequencer == null) {
                _lobbyActionSequencer = new ActionSequencer();
            }
            return _lobbyActionSequencer;
        }
        set {
            _lobbyActionSequencer = value;
        }
    }
    /// <summary>
    /// The backing field is static, so one connector is shared across scenes. An existing connector
    /// in the scene is reused; if none is found, one is instantiated from the prefab.
    /// </summary>
    public AdvancedConnector SfsConnector
    {
        get
        {
            if (_sfsConnector == null) {
                _sfsConnector = FindObjectOfType<AdvancedConnector>();
                if (_sfsConnector == null) {
                    _sfsConnector = SRInstantiate.Instantiate(PrefabData.SFSConnectorPrefab)
                        .GetComponent<AdvancedConnector>();
                }
            }
            return _sfsConnector;
        }
        set { _sfsConnector = value; }
    }
    /// <summary>
    /// AddEventToQueue fills this queue and Update empties it. Setting IsDisconnected to true
    /// clears it.
    /// </summary>
    public static SafeQueue<SFSCustomEvent> SfsEventsQueue
    {
        get
        {
            if (_sfsEventsQueue == null) {
                _sfsEventsQueue = new SafeQueue<SFSCustomEvent>();
            }
            return _sfsEventsQueue;
        }
        set { _sfsEventsQueue = value; }
    }

    /// <summary>
    /// An existing loading screen in the scene is reused, otherwise one is instantiated from the
    /// prefab. LockScreen below follows the same rule.
    /// </summary>
    public LoadingScreenUI LoadingScreen
    {
        get
        {
            if (_loadingScreen == null)
            {
                _loadingScreen = FindObjectOfType<LoadingScreenUI>();
                if (_loadingScreen == null) {
                    _loadingScreen = SRInstantiate.Instantiate(PrefabData.LoadingScreenPrefab)
                        .GetComponent<LoadingScreenUI>();
                }
            }
            return _loadingScreen;
        }
        set { _loadingScreen = value; }
    }
    public LockScreenUI LockScreen
    {
        get
        {
            if (_lockScreen == null)
            {
                _lockScreen = FindObjectOfType<LockScreenUI>();
                if (_lockScreen == null) {
                    _lockScreen = SRInstantiate.Instantiate(PrefabData.LockScreenPrefab)
                        .GetComponent<LockScreenUI>();
                }
            }
            return _lockScreen;
        }
        set { _lockScreen = value; }
    }
    /// <summary>
    /// Found by tag, and only while an object tagged MainGameCanvas exists. Reading it in the menu
    /// scene with no cached canvas fails, which is why GetCurrentCanvas checks the scene first.
    /// </summary>
    public Canvas MainGameCanvas
    {
        get
        {
            if (_mainCanvas == null) {
                _mainCanvas = GameObject.FindGameObjectWithTag("MainGameCanvas").GetComponent<Canvas>();
            }
            return _mainCanvas;
        }
        set { _mainCanvas = value; }
    }
    public Canvas MainMenuCanvas
    {
        get
        {
            if (_mainMenuCanvas == null) {
                _mainMenuCanvas = GameObject.FindGameObjectWithTag("MainMenuCanvas").GetComponent<Canvas>();
            }
            return _mainMenuCanvas;
        }
        set { _mainMenuCanvas = value; }
    }
    /// <summary>
    /// Taken from this GameObject. MusicToggle and SoundsToggle use its audio sources.
    /// </summary>
    public AudioManager AudioManager
    {
        get
        {
            if (_audioManager == null) {
                _audioManager = GetComponent<AudioManager>();
            }
            return _audioManager;
        }
        set { _audioManager = value;
        }
    }
    public static OfferViewModel BlitzOffer { get; set; }
    public static OfferViewModel Offer { get; set; }
    public MatchData MatchData
    {
        get { return _matchData; }
        set { _matchData = value; }
    }
    /// <summary>
    /// Reuses the scene's input module or instantiates the EventSystem prefab, then keeps that
    /// object across scene loads. Awake reads this first, before the duplicate check, so an event
    /// system exists even while a second Overlord is being destroyed.
    /// </summary>
    public CustomStandaloneInputModule InputModule
    {
        get
        {
            if (_inputModule == null) {
                _inputModule = FindObjectOfType<CustomStandaloneInputModule>();
                if (_inputModule == null) {
                    _inputModule = SRInstantiate.Instantiate(PrefabData.EventSystem)
                        .GetComponent<CustomStandaloneInputModule>();
                }
                DontDestroyOnLoad(_inputModule);
            }
            return _inputModule;
        }
        set { _inputModule = value; }
    }
    public FrameRateManager FrameRateManager
    {
        get
        {
            if (_frameRateManager == null) {
                _frameRateManager = new FrameRateManager();
            }
            return _frameRateManager;
        }
        set { _frameRateManager = value; }
    }
    /// <summary>
    /// Returns RATE_US_NO_ACTION when nothing has been stored yet. Assigning RATE_US_NO_ACTION is
    /// ignored, so a stored answer cannot be reset through this setter. Assigning RATE_US_REMINDER
    /// also records the current time in ReminderRateApp.
    /// </summary>
    public int HasRatedApp
    {
        get
        {
            if (PlayerPrefs.HasKey(_hasRatedApp)) {
                return PlayerPrefs.GetInt(_hasRatedApp);
            }
            return DataValues.RATE_US_NO_ACTION;
        }
        set
        {
            if(value != DataValues.RATE_US_NO_ACTION) {
                if(value == DataValues.RATE_US_REMINDER) {
                    ReminderRateApp = DateTime.Now;
                }
                PlayerPrefs.SetInt(_hasRatedApp, value);
                PlayerPrefs.Save();
            }
        }
    }
    /// <summary>
    /// The value is stored and parsed in the current culture. If the key is missing, the getter
    /// returns the time this component was created. If parsing fails, TryParse has already set the
    /// field to DateTime.MinValue, and that value is returned.
    /// </summary>
    public DateTime ReminderRateApp
    {
        get
        {
            if(PlayerPrefs.HasKey(_reminderAppKey) && DateTime.TryParse(PlayerPrefs.GetString(_reminderAppKey), out _reminderRateAppTime)) {
                return _reminderRateAppTime;
            }
            return _reminderRateAppTime;
        }
        set
        {
            PlayerPrefs.SetString(_reminderAppKey, value.ToString(CultureInfo.CurrentCulture));
            PlayerPrefs.Save();
        }
    }
    public bool DebugMode { get { return OverlordData.DEBUG_MODE; } }
    /// <summary>
    /// Builds a log prefix such as "| &lt;event&gt; | " from the current match event; it is empty
    /// when there is no match. Requires Instance.
    /// </summary>
    public static string MatchState
    {
        get
        {
            if (Instance.MatchData != null) {
                return "| " + Instance.MatchData.CurrentMatchEvent + " | ";
            }
            else {
                return string.Empty;
            }
        }
    }
    /// <summary>
    /// Only a true value is logged.
    /// </summary>
    private static bool _sitUpRequestSent;
    public static bool SitUpRequestSent
    {
        get { return _sitUpRequestSent; }
        set
        {
            _sitUpRequestSent = value;
            if(_sitUpRequestSent) {
                Util.Log("Intent to sit up or leave...");
            }
        }
    }
    private static bool _enabledBack;
    public static bool EnabledBack
    {
        get { return _enabledBack; }
        set
        {
            _enabledBack = value;
            Util.Log("Back Enabled: " + _enabledBack);
        }
    }
    /// <summary>
    /// Every assignment first copies the old value into PreviousRummyMeldScene, even when the value
    /// does not change. The SceneLoaded setter assigns it on every load, so going from game to
    /// lobby leaves Previous = GAME_SCENE after the load completes.
    /// </summary>
    private static RummyMeldScene _currentRummyMeldScene = RummyMeldScene.LOBBY_SCENE;
    public static RummyMeldScene CurrentRummyMeldScene
    {
        get { return _currentRummyMeldScene; }
        set
        {
            PreviousRummyMeldScene = _currentRummyMeldScene;
            _currentRummyMeldScene = value;
        }
    }
    private static RummyMeldScene _previousRummyMeldScene = RummyMeldScene.LOBBY_SCENE;
    public static RummyMeldScene PreviousRummyMeldScene
    {
        get { return _previousRummyMeldScene; }
        set { _previousRummyMeldScene = value; }
    }
    /// <summary>
    /// Set once by SetCameraAspectRatio from the main camera's aspect.
    /// </summary>
    public enum CameraAspectRation {
        _4_3, _16_9, _3_2
    };
    [SerializeField]
    private static CameraAspectRation _cameraAspectRatio;
    public static CameraAspectRation CameraAspectRatio
    {
        get
        {
            return _cameraAspectRatio;
        }
        set
        {
            _cameraAspectRatio = value;
        }
    }
    /// <summary>
    /// Created empty on first read, so callers never see null.
    /// </summary>
    public static Dictionary<string, SchemeTag.TagActions> AppLinkTagsActionsDictionary
    {
        get {
            if (_appLinkTagsActionsDictionary == null) {
                _appLinkTagsActionsDictionary = new Dictionary<string, SchemeTag.TagActions>();
            }
            return _appLinkTagsActionsDictionary;
        }
        set
        {
            _appLinkTagsActionsDictionary = value;
        }
    }
    /// <summary>
    /// Both payment lists stay null until something assigns them.
    /// </summary>
    public static List<CreditItemModel> SynevoPaymentsInfoArray
    {
        get { return _synevoPaymentsInfoArray; }
        set { _synevoPaymentsInfoArray = value; }
    }
    public static List<CreditItemModel> ChipsPaymentsInfoArray
    {
        get { return _chipsPaymentsInfoArray; }
        set { _chipsPaymentsInfoArray = value; }
    }
    /// <summary>
    /// When true, SFSConnectionResponse starts a login as soon as the connection opens.
    /// </summary>
    public bool AutoLogin;
    public bool AutoJoinRoom;
    public bool AutoDiscard;
    public int LastJoinedRoom;
    /// <summary>
    /// LogoutAndFBLogin sets this flag. While it is set, SFSLogoutResponse does not dispatch
    /// another disconnect logout.
    /// </summary>
    public bool LoginFromFacebook;
    /// <summary>
    /// False until Start runs; after that, OnApplicationPause keeps it equal to "not paused".
    /// </summary>
    public static bool Focus = false;
    /// <summary>
    /// Created empty in Init and keyed by DataValues.ITEM_KEY plus an item id. OnItemSelect and
    /// UpdateItemPreset throw if they run before Init.
    /// </summary>
    public static Dictionary<string, Sprite> AssetDictionary;
    /// <summary>
    /// ResizeCanvas writes these two values after it fixes the game canvas size.
    /// </summary>
    public static float CanvasWidth;
    public static float CanvasHeight;
    [SerializeField]
    private MagnifyGlass _magnifyGlass;
    [SerializeField]
    private Canvas _mainCanvas;
    [SerializeField]
    private Canvas _mainMenuCanvas;
    [SerializeField]
    private LockScreenUI _lockScreen;
    [SerializeField]
    private LoadingScreenUI _loadingScreen;
    [SerializeField]
    private string _connectTo = "server_to_connect";
    [SerializeField]
    private string _firstFacebookLoginKey = "_firstFacebookLoginKey";
    [SerializeField]
    private RewardAnimator _rewardAnimator;
    [SerializeField]
    private FacebookWrapper _facebookManager;
    [SerializeField]
    public string CONNECT_FIRST_TO = string.Empty;
    [SerializeField]
    private StreamWriter _writer;
    [SerializeField]
    private ActionSequencer _betsAnimationSequencer;
    [SerializeField]
    private ActionSequencer _piecesAnimationSequencer;
    [SerializeField]
    private ActionSequencer _lobbyActionSequencer;
    [SerializeField]
    private AudioManager _audioManager;
    [SerializeField]
    private MatchData _matchData;
    [SerializeField]
    private Action _onShutDownEventAction;
    [SerializeField]
    private CustomStandaloneInputModule _inputModule;
    [SerializeField]
    private FrameRateManager _frameRateManager;
    private static SafeQueue<SFSCustomEvent> _sfsEventsQueue;
    private static bool _musicToggle;
    [SerializeField]
    private string _hasRatedApp = "_hasRatedApp";
    [SerializeField]
    private string _reminderRateApp = "_reminderRateApp";
    [SerializeField]
    private string _reminderAppKey = "REMINDER_APP_KEY";
    /// <summary>
    /// This is the value ReminderRateApp returns when no reminder has been stored.
    /// </summary>
    private DateTime _reminderRateAppTime = DateTime.Now;

    /// <summary>
    /// Only the Overlord that Instance returns persists and runs Init. Any other copy, for example
    /// one placed in a scene that is loaded again, destroys its own GameObject. The screen is kept
    /// awake for the whole session.
    /// </summary>
    private void Awake() {
        InputModule.enabled = true;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (Instance == this) {
            DontDestroyOnLoad(this);
            Init();
        }
        else {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Starts push registration, hides the reward splash, then moves to the main menu if the app
    /// did not start there.
    /// </summary>
    void Start() {
        Focus = true;
        RequestPushNotificationRegister();
        RewardAnimator.Hide();
        CheckForCorrectStartingScene();
    }
    
    /// <summary>
    /// When the app starts in any scene other than the main menu, it loads the main menu and shows
    /// the loading screen; the login UI is shown once the load completes. The coroutine runs up to
    /// its first yield before Show is called.
    /// </summary>
    private void CheckForCorrectStartingScene() {
        if (!IsLobbyScene()) {
            StartCoroutine(
                LoadSceneWithProgress("MainMenuScene", () => {
                    MainMenuGUI.Instance.ChangeUIStateToLoggin();
                }));
            LoadingScreen.Show();
        }
    }

    /// <summary>
    /// arg0 must be a boxed LogoutType, or the cast throws. Local user data is cleared before the
    /// scene-dependent flow runs. Unknown values take the disconnect path, and the banner ad is
    /// destroyed in every case.
    /// </summary>
    private void OnLogout(object arg0) {
        Util.LogError("!!! USER LOGOUT !!!");
        LogoutType type = (LogoutType) arg0;
        Util.LogError("Type: " + type);
        // Through IsDisconnected, so events still queued from this session are dropped. Update
        // stops draining the queue until a login resets the flag.
        IsDisconnected = true;
        LocalUserData.ClearData();
        switch (type) {
            case LogoutType.DISCONNECT:
                OnDisconnect();
                break;
            case LogoutType.FACEBOOK:
                FromFacebook();
                break;
            case LogoutType.ON_DEMAND:
                OnDemand();
                break;
            default:
                OnDisconnect();
                break;
        }
        LocalEventDispatcher.DispatchEvent(EventManager.DESTROY_BANNER_AD, null);
    }
    /// <summary>
    /// The same steps run in either scene. From the game scene they run only after the main menu
    /// has loaded, so MainMenuGUI.Instance exists by then.
    /// </summary>
    private void OnDemand() {
        SceneBasedAction(() => {
            MainMenuGUI.Instance.ChangeUIStateToLoggin();
            DisconnectOnDemand();
        }, ()=> {
            MainMenuGUI.Instance.ChangeUIStateToLoggin();
            DisconnectOnDemand();
        });
    }
    /// <summary>
    /// Disconnects the current client and then clears the connector's reference to it.
    /// </summary>
    private void DisconnectOnDemand() {
        SfsConnector.Sfs.Disconnect();
        SfsConnector.Sfs = null;
    }
    /// <summary>
    /// In the game scene it cleans up the match, shows the loading screen with simulated progress,
    /// loads the main menu, and runs gameSceneAction after the load. In the lobby it runs
    /// mainMenuSceneAction at once. In any other scene neither action runs. A null action is
    /// skipped.
    /// </summary>
    public void SceneBasedAction(Action gameSceneAction = null, Action mainMenuSceneAction = null) {
        switch (GetActiveScene())
        {
            case RummyMeldScene.GAME_SCENE:
                CleanUp();
                LoadingScreen.EnterViewport();
                LoadingScreen.StartFakeLoading();
                LoadMainMenuScene(() => {
                    if(gameSceneAction != null) {
                        gameSceneAction();
                    }
                });
                break;
            case RummyMeldScene.LOBBY_SCENE:
                if (mainMenuSceneAction != null)
                {
                    mainMenuSceneAction();
                }
                break;
        }
    }
    private void FromFacebook() {
        SceneBasedAction(LogoutAndFBLogin, LogoutAndFBLogin);
    }

    /// <summary>
    /// LoginFromFacebook is set before Logout, so if the logout produces an SFS logout response,
    /// SFSLogoutResponse sees the flag and does not start a second disconnect logout.
    /// </summary>
    public void LogoutAndFBLogin() {
        LoginFromFacebook = true;
        MainMenuGUI.Instance.ChangeUIStateToLoggin();
        MainMenuGUI.Instance.Logout();
        MainMenuGUI.Instance.LoginFacebook();
    }
    private void OnDisconnect() {
        Util.Log("OnDisconnect...");
        SceneBasedAction(MainMenuOnDisconnectAction, MainMenuOnDisconnectAction);
    }
    /// <summary>
    /// The lock screen's server-disconnect message is shown only when the UI is not already on the
    /// login state. The pending room-join flag is reset either way.
    /// </summary>
    private void MainMenuOnDisconnectAction()
    {   
        if (MainMenuGUI.Instance.CurrentUiState != MainMenuGUI.UIState.LOGIN)
        {
            MainMenuGUI.Instance.ChangeUIStateToLoggin();
            MainMenuGUI.Instance.LockScreen.ServerDisconnect();
        }
        MainMenuGUI.Instance.RequestedRoomJoin = false;
    }

    private void RequestPushNotificationRegister() {
        OneSignal.RegisterForPushNotifications();
    }

    /// <summary>
    /// Handlers are subscribed before Init is called, so callbacks raised during Init already reach
    /// them.
    /// </summary>
    private void SetupPushNotifications() {
        Singleton<GoogleCloudMessageService>.Instance.OnOneSignalNotificationReceived += OnPushNotificationReceived;
        GoogleCloudMessageService.ActionGCMPushLaunched += OnPushNotificationLaunched;
        Singleton<GoogleCloudMessageService>.Instance.Init();
    }

    private void OnPushNotificationLaunched(string arg1, Dictionary<string, object> arg2) {
        Log("OnPushNotificationLaunched " + arg1);
    }

    private void OnPushNotificationReceived(OSNotification osNotification) {
        Log("OnPushNotificationReceived " + osNotification);
    }
    /// <summary>
    /// After this runs, every DebugRobot.SendLog call is posted through SendLog.
    /// </summary>
    private void SetUpDebugRobot() {
        DebugRobot.SendLog += SendLog;
        Util.Log("DebugRobot Set Up!");
        DebugRobotInit = true;
    }
    /// <summary>
    /// A null type becomes an empty level string, because Nullable.ToString returns "" when there
    /// is no value. Username and uid are added only when local user data exists. Message carries
    /// the whole accumulated log buffer followed by the stack trace.
    /// </summary>
    private void SendLog(string context, string stackTrace, LogType? type) {
        string errorLevel = type.ToString();
        WWWForm dataToSend = new WWWForm();
        dataToSend.AddField("Level", errorLevel + " context: " +
            context + " name: " + (LocalUserData.IsNotNull ? LocalUserData.UserPublicProfile.username : string.Empty) +
            " " + (LocalUserData.IsNotNull ? LocalUserData.UserPublicProfile.uid + string.Empty : string.Empty) + " version: " +
            Application.version + "." + CurrentBundleVersion.bundleVersionCode);
        dataToSend.AddField("Message", Util.LogStringBuilder.ToString() + "\n" + stackTrace);
        dataToSend.AddField("StackTrace", stackTrace);
        StartCoroutine(SendData(dataToSend));
    }

    /// <summary>
    /// Posts the form and waits for the request to finish; the using block disposes the request
    /// after the coroutine resumes.
    /// </summary>
    public IEnumerator SendData(WWWForm form) {
        using (WWW sendLog = new WWW("https://debug.gameserver.example/api/debuglog", form)) { yield return sendLog; }
    }
    private string GetDump() {
        return Util.LogStringBuilder.ToString();
    }
    /// <summary>
    /// Handles both the local ERROR_EVENT and the server's MSG_ERROR, so arg0 must be a
    /// QMessageError. Behavior and type are copied to the lock screen before any branch runs, so
    /// the screen shown for the error can use them.
    /// </summary>
    private void OnErrorEvent(object arg0) {
        QMessageError error = (QMessageError) arg0;
        LockScreen.ErrorBehavior = error.behavior;
        LockScreen.ErrorType = error.type;
        switch (error.type)
        {
            // Each code gets its own side effect here. Codes not listed get none, but they still
            // reach the event dispatch below.
            case "EC00":
                LocalEventDispatcher.DispatchEvent_MainMenuToLogin();
                break;
            case "CLIENT_LOGIN_ERROR":
            case "FB_ERR_INIT":
            case "FB_ERR_LOGIN":
            case "FB_ERR_PAYMENT":
                LockScreen.ExtraText = error.extraText;
                break;
            case "E011":
            case "E007":
            {
                    if (MainMenuGUI.Instance != null) {
                        MainMenuGUI.Instance.RequestedRoomJoin = false;
                    }
                break;
            }
            case "E003":
                break;
            // Every code from EG00 to EG17 asks listeners to undo local actions.
            case "EG00":
            case "EG01":
            case "EG02":
            case "EG03":
            case "EG04":
            case "EG05":
            case "EG06":
            case "EG07":
            case "EG09":
            case "EG08":
            case "EG10":
            case "EG11":
            case "EG12":
            case "EG13":
            case "EG14":
            case "EG15":
            case "EG16":
            case "EG17":
                LocalEventDispatcher.DispatchEvent_UndoActions();
                break;
        }
        // The error type itself doubles as an event name, so any listener registered for that code
        // is notified after the shared handling above.
        LocalEventDispatcher.DispatchEvent(error.type);
        // An EN/E006 error opens the insufficient-funds flow for the currency of the shop item
        // selected in the active scene. If no item is selected, or the scene is NONE, nothing
        // happens.
        if (error.behavior == "EN" &&
            error.type == "E006") {
            switch (GetActiveScene())
            {
                case RummyMeldScene.GAME_SCENE:
                    if (GameGUI.Instance.ItemsShopScreen.SelectedItem)
                        LocalEventDispatcher.DispatchEvent_InsufficientFunds(GameGUI.Instance.ItemsShopScreen.SelectedItem.CostsSynevo ? SynevoShopScreenUI.SynevoShopSection.SYNEVO : SynevoShopScreenUI.SynevoShopSection.CHIPS);
                    break;
                case RummyMeldScene.LOBBY_SCENE:
                    if (MainMenuGUI.Instance.LobbyScreen.ItemsShopScreen.SelectedItem)
                        LocalEventDispatcher.DispatchEvent_InsufficientFunds(MainMenuGUI.Instance.LobbyScreen.ItemsShopScreen.SelectedItem.CostsSynevo ? SynevoShopScreenUI.SynevoShopSection.SYNEVO : SynevoShopScreenUI.SynevoShopSection.CHIPS);
                    break;
                case RummyMeldScene.NONE:
                    break;
            }
        }
    }
    /// <summary>
    /// OnGameSceneLoadComplete calls this after each game scene load, so the magnify listener is
    /// added again on every load before InitGameScene is dispatched.
    /// </summary>
    public void AdjustCameraAndUiSize() {
        Util.Log("AdjustCameraAndUiSize...");
        RepositionCamera();
        SetCanvasRenderMode(RenderMode.WorldSpace);
        ResizeCanvas(); 
        EventManager.AddEventListener(EventManager.TOGGLE_MAGNIFYING_GLASS, OnMagnify);
        LocalEventDispatcher.DispatchEvent_InitGameScene();
    }
    public void ResizeUI() {
        RepositionCamera();
        ResizeCanvas();
    }
    private void SetCanvasRenderMode(RenderMode rm) {
    }
    /// <summary>
    /// Makes one world unit equal one screen pixel, with the origin at the bottom-left corner. At
    /// 1920x1080 the camera sits at (960, 540, -10) with size 540. Integer division rounds odd
    /// sizes down, so a width of 1081 gives an x of 540.
    /// </summary>
    public void RepositionCamera() {
        Camera.main.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, -10.0f);
        Camera.main.orthographicSize = Screen.height / 2;
        Util.Log("Camera.main.orthographicSize: " + Camera.main.orthographicSize);
        Util.Log("Screen Width: " + Screen.width);
        Util.Log("Screen Height: " + Screen.height);
    }

    /// <summary>
    /// The game canvas is laid out at a fixed 1920x1080 and then scaled on each axis separately to
    /// fill the screen. At 2560x1440 both scales are 1.333. At 2400x1080 the x scale is 1.25 and
    /// the y scale is 1, which stretches the layout horizontally.
    /// </summary>
    private void ResizeCanvas() {
        float defaultCanvasWidth = 1920.0f;
        float defaultCanvasHeight = 1080.0f;
        ((RectTransform) MainGameCanvas.transform).SetWidth(defaultCanvasWidth);
        ((RectTransform) MainGameCanvas.transform).SetHeight(defaultCanvasHeight);
        MainGameCanvas.transform.position = new Vector2(Screen.width / 2,
            Screen.height / 2);
        CanvasWidth = ((RectTransform) MainGameCanvas.transform).GetWidth();
        CanvasHeight = ((RectTransform) MainGameCanvas.transform).GetHeight();
        Util.Log("Canvas Width: " + CanvasWidth);
        Util.Log("Canvas Height: " + CanvasHeight);
        MainGameCanvas.transform.localScale = new Vector3(Screen.width / CanvasWidth,
            Screen.height / CanvasHeight, 1);
    }
    void OnEnable() { }
    void OnDisable() { }
    /// <summary>
    /// The order matters. The data assets are loaded before the piece sizes are read. Listeners are
    /// added before GetServerIP, so an IP config error reaches OnErrorEvent. SceneLoaded is set
    /// true last, which lets Update start draining server events.
    /// </summary>
    private void Init() {
        // The debug output path is prefixed in place, so running Init a second time would prefix
        // it again. Awake makes sure Init runs only for the kept instance.
        DataValues.DEBUG_FILE_OUTPUT = Application.persistentDataPath + DataValues.DEBUG_FILE_OUTPUT;
        TargetFrameRate = DataValues.MIN_FRAME_RATE;
        Util.Log("SYSTEM MEMORY SIZE: " + SystemInfo.systemMemorySize);
        Util.Log("SYSTEM DEVICE MODEL: " + SystemInfo.deviceModel);
        Util.Log("SYSTEM OPERATING: " + SystemInfo.operatingSystem);
        // Piece width and height come from the prefab's LayoutElement preferred sizes, not from
        // any rendered piece.
        DataValues.PIECE_WIDTH = PrefabData.PiecePrefab.GetComponent<LayoutElement>().preferredWidth;
        DataValues.PIECE_HEIGHT = PrefabData.PiecePrefab.GetComponent<LayoutElement>().preferredHeight;
        SpriteData.DataLoaded();
        PrefabData.DataLoaded();
        AudioData.DataLoaded();
        AssetDictionary = new Dictionary<string, Sprite>();
        SetCameraAspectRatio();
        ParseAndSetLanguageSettings();
        AddListeners();
        SetupPushNotifications();
        SetUpDebugRobot();
        AudioManager.Init();
        GetServerIP();
        EnableAudio();
        SceneLoaded = true;
    }
    public int TargetFrameRate {
        get { return Application.targetFrameRate; }
        set {
            Application.targetFrameRate = value;
            Util.Log("--------------------------------------------------");
            Util.Log("-----   Target Frame Rate: " + Application.targetFrameRate + " -----------");
            Util.Log("--------------------------------------------------");
        } 
    }

    public static string RECONNECT_DEBUG_TAG = string.Empty;

    /// <summary>
    /// SFSLoginResponse and Update use this field directly, which skips the queue clearing and
    /// logging that the property does.
    /// </summary>
    public static bool _isDisconnected = false;

    /// <summary>
    /// Setting true clears every queued server event, even if the flag was already true. Setting
    /// false only logs.
    /// </summary>
    public static bool IsDisconnected
    {
        get { return _isDisconnected; }
        set
        {
            _isDisconnected = value;
            Util.Log("--------------------------------------------------");
            Util.Log("---------- CLIENT IS " + (_isDisconnected ? "DISCONNECTED" : "CONNECTED"));
            Util.Log("--------------------------------------------------");   
            if (_isDisconnected) {
                SfsEventsQueue.Clear();
                Util.Log("SFS EVENTS STACK CLEARED!");
            }
        }
    }
    /// <summary>
    /// Starts the IP config request; the URL ends with the game zone in lower case. When the main
    /// menu is present, it is initialised first and its version-check state is shown while the
    /// request runs.
    /// </summary>
    public void GetServerIP() {
        if (MainMenuGUI.Instance) {
            MainMenuGUI.Instance.Init();
            MainMenuGUI.Instance.LoginScreen.EnableCheckAppVersion();
        }
        StartCoroutine(Util.EdgeRequest(DataValues.IP_CONFIG_URL + DataValues.GAME_ZONE.ToLower(),OnIPConfigError,OnIPConfigReceived));
    }
    /// <summary>
    /// The server host comes from "sfs-ip". The required version in "apk-version" is compared to
    /// Application.version as an exact string, so "1.2" and "1.2.0" count as a mismatch. A mismatch
    /// dispatches an error, but the first screen is still set afterwards.
    /// </summary>
    private void OnIPConfigReceived(string obj) {
        Util.Log("IP Config Edge Request Success!");
        JSONNode jsonParsed = JSON.Parse(obj); Util.Log("IP CONFIG JSON:\n " + jsonParsed);
        SetSFSIP(GetIPFromJson(jsonParsed));
        string clientVersion = GetClientVersion(jsonParsed);
        Util.Log("REQUIRED CLIENT VERSION: " + clientVersion + "\n CURRENT CLIENT VERSION: " + Application.version);
        if(clientVersion != Application.version) {
            OnClientVersionError(clientVersion);
        }
        SetFirstScreen();
    }

    /// <summary>
    /// Raises error E013 with behavior EF through the normal error path, so OnErrorEvent and the
    /// lock screen handle it.
    /// </summary>
    private void OnClientVersionError(string clientRequiredVersion) {
        Util.Log("IP Config Edge Request Error!");
        LocalEventDispatcher.DispatchEvent_Error(Util.GetErrorClassObject("EF", "E013"));
    }
    private string GetClientVersion(JSONNode jsonParsed) {
        return Util.GetDataFromJson(jsonParsed, "apk-version");
    }
    /// <summary>
    /// The host is stored in the connector's static CurrentHost.
    /// </summary>
    private void SetSFSIP(string sfsIp) {
        AdvancedConnector.CurrentHost = sfsIp;
        Util.LogError("SFS IP: " + AdvancedConnector.CurrentHost);
    }
    private string GetIPFromJson(JSONNode jsonParsed)
    {
        return Util.GetDataFromJson(jsonParsed, "sfs-ip");
    }
    /// <summary>
    /// On failure only the error is raised; this path never reaches SetFirstScreen.
    /// </summary>
    private void OnIPConfigError() {
        LocalEventDispatcher.DispatchEvent_Error(Util.GetErrorClassObject("EF", DataValues.SYNEVO_SERVER_ERR_IP_CONFIG));
    }
    /// <summary>
    /// Without a main menu this does nothing. Otherwise it hides the version check, then either
    /// shows login at once on the very first launch or starts simulated loading and begins Facebook
    /// initialisation.
    /// </summary>
    private void SetFirstScreen() {
        if (!MainMenuGUI.Instance) {
            return;
        }
        MainMenuGUI.Instance.LoginScreen.DisableCheckAppVersion();
        if (!FirstFacebookLogin) {
            MainMenuGUI.Instance.ChangeUIStateToLoggin();
        }
        else {
            MainMenuGUI.Instance.StartFakeLoading(MainMenuGUI.Instance.ChangeUIStateToLoggin);
            FacebookInit();
        }
    }
    /// <summary>
    /// The steps are the same in both scenes; from the game scene they run once the main menu has
    /// loaded.
    /// </summary>
    public void CallShutDown() {
        SceneBasedAction(()=> {
            MainMenuGUI.Instance.Logout();
            MainMenuGUI.Instance.ChangeUIStateToLoggin();
            MainMenuGUI.Instance.LockScreen.ServerShutDown();
        }, ()=> {
            MainMenuGUI.Instance.Logout();
            MainMenuGUI.Instance.ChangeUIStateToLoggin();
            MainMenuGUI.Instance.LockScreen.ServerShutDown();
        });
    }

    /// <summary>
    /// The handler unsubscribes itself, so each TakeScreenShot call handles exactly one shot.
    /// </summary>
    private void OnScreenShotTaken(byte[] obj) {
        Util.Log("OnScreenShotTaken...");
        if (HiResScreenShots.OnScreenShot != null) {
            HiResScreenShots.OnScreenShot -= OnScreenShotTaken;
        }
    }
    /// <summary>
    /// Subscribes before triggering the capture, so the completion callback cannot be missed.
    /// </summary>
    public void TakeScreenShot() {
        HiResScreenShots.OnScreenShot += OnScreenShotTaken;
        HiResScreenShots.TakeHiResShot();
    }
    public void SendScreenShot(byte[] bytes) {
    }
    private void OnReportUserError(object obj) {
        Util.Log("OnReportUserError " + obj);
    }
    public void OnReportUserComplete(object obj) {
        Util.Log("Ovelord " + obj);
    }
    public void FacebookInit() {
        FacebookManager.Init();
    }
    /// <summary>
    /// 16:9 is about 1.78, so any aspect of at least 1.7 counts as 16:9, including 2.0. 16:10 (1.6)
    /// falls into 3:2, and anything below 1.5, such as 4:3 (1.33), counts as 4:3.
    /// </summary>
    private void SetCameraAspectRatio() {
        if (Camera.main.aspect >= 1.7) {
            Util.Log("16:9");
            CameraAspectRatio = CameraAspectRation._16_9;
        }
        else if(Camera.main.aspect >= 1.5f) {
            Util.Log("3:2");
            CameraAspectRatio = CameraAspectRation._3_2;
        }
        else {
            Util.Log("4:3");
            CameraAspectRatio = CameraAspectRation._4_3;
        }
    }
    /// <summary>
    /// Any positive stored value counts as seen; a missing key counts as not seen.
    /// </summary>
    public static bool Get_HasSeenTutorialWelcome() {
        if (PlayerPrefs.HasKey("hasSeenTutorial")) {
            return PlayerPrefs.GetInt("hasSeenTutorial") > 0;
        }
        return false;
    }
    public static void Set_HasSeenTutorialWelcome() {
        PlayerPrefs.SetInt("hasSeenTutorial", 1);
        PlayerPrefs.Save();
    }
    private void ParseAndSetLanguageSettings() {
        SetLanguage(GetSavedLanguagePrefISO());
    }
    /// <summary>
    /// Returns "EN" when no language has been saved yet.
    /// </summary>
    public static string GetSavedLanguagePrefISO() {
        if (PlayerPrefs.HasKey(DataValues.LANGUAGE_PPREF_KEY)) {
            return PlayerPrefs.GetString(DataValues.LANGUAGE_PPREF_KEY);
        }
        return "EN";
    }
    /// <summary>
    /// arg0 must be a boxed bool. Nothing happens when no magnifying glass exists.
    /// </summary>
    private void OnMagnify(object arg0)
    {
        if (MagnifyGlass != null)
        {
            MagnifyGlass.ToggleCamera((bool)arg0);
        }
    }
    /// <summary>
    /// Three kinds of registration: local EventManager events, static AdvancedConnector callbacks,
    /// and SFSEventManager handlers keyed by the command names that Update triggers from the queue.
    /// </summary>
    private void AddListeners() {
        EventManager.AddEventListener(EventManager.ERROR_EVENT, OnErrorEvent);
        EventManager.AddEventListener(EventManager.SHOW_INTERSTITIAL_AD_LOBBY, OnShowInterstitialAd);
        EventManager.AddEventListener(EventManager.SHOW_INTERSTITIAL_AD_GAME, OnShowInterstitialAd);
        EventManager.AddEventListener(EventManager.DAILY_BONUS_REQUEST, SendRequestDailyBonus);
        EventManager.AddEventListener(EventManager.USER_LOGOUT, OnLogout);
        EventManager.AddEventListener(EventManager.SHUT_DOWN, OnShutDown);
        // The AdvancedConnector events are static, so these subscriptions stay in place until
        // RemoveListeners runs, whichever connector instance raises them.
        AdvancedConnector.OnSFSExtensionResponse += SFSExtensionResponse;
        AdvancedConnector.OnSFSConnection += SFSConnectionResponse;
        AdvancedConnector.OnSFSConnectionLost += SFSConnectionLostResponse;
        AdvancedConnector.OnSFSLogin += SFSLoginResponse;
        AdvancedConnector.OnSFSLogout += SFSLogoutResponse;
        AdvancedConnector.OnSFSLoginError += SFSLoginErrorResponse;
        AdvancedConnector.OnSFSPingPong += OnSFSPingPongResponse;
        // Each server command name is tied to one handler; a command with no handler here reaches
        // none when Update triggers it.
        SFSEventManager.AddEventListener("MSG_PING", SFSEventHandlers.QMessagePingEvent);
        SFSEventManager.AddEventListener("MSG_ERROR", OnErrorEvent);
        SFSEventManager.AddEventListener("MSG_SHUTDOWN", SFSEventHandlers.QMessageShutdownEvent);
        SFSEventManager.AddEventListener("MSG_CHAT", SFSEventHandlers.CMessageChatEvent);
        SFSEventManager.AddEventListener("MSG_DTIME", SFSEventHandlers.CMessageDailyTimerEvent);
        SFSEventManager.AddEventListener("MSG_GAME_CANCEL", SFSEventHandlers.CMessageGameCancelEvent);
        SFSEventManager.AddEventListener("MSG_EXIT_PLAYER", SFSEventHandlers.CMessageGameExitPlayerEvent);
        SFSEventManager.AddEventListener("MSG_GAME_JOIN", SFSEventHandlers.CMessageGameJoinEvent);
        SFSEventManager.AddEventListener("MSG_GAME_NEW_PL", SFSEventHandlers.CMessageGameNewPlayerEvent);
        SFSEventManager.AddEventListener("MSG_GAME_START", SFSEventHandlers.CMessageGameStartEvent);
        SFSEventManager.AddEventListener("MSG_SYNEVO_BONUS", SFSEventHandlers.CMessageSynevoBonusEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_CHEEV", SFSEventHandlers.CMessageIngameCheevEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_DECLARE", SFSEventHandlers.CMessageIngameDeclareEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_DOUBLES", SFSEventHandlers.CMessageIngameDoublesEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_END", SFSEventHandlers.CMessageIngameEndEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_EXCHANGE", SFSEventHandlers.CMessageIngameExchangeEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_NEXT_TURN", SFSEventHandlers.CMessageIngameNextTurnEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_PICKUP_NEW", SFSEventHandlers.CMessageIngamePickupNewEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_PICKUP_OLD", SFSEventHandlers.CMessageIngamePickupOldEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_SHARE", SFSEventHandlers.CMessageIngameShareEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_START", SFSEventHandlers.CMessageIngameStartEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_TRUMP_DECLARE", SFSEventHandlers.CMessageIngameTrumpDeclareEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_TRUMP_PICK", SFSEventHandlers.CMessageIngameTrumpPickEvent);
        SFSEventManager.AddEventListener("MSG_INGAME_TRUMP_UNDO", SFSEventHandlers.CMessageIngameTrumpUndoEvent);
        SFSEventManager.AddEventListener("MSG_ITEM_SELECT", SFSEventHandlers.CMessageItemSelectEvent);
        SFSEventManager.AddEventListener("MSG_LOBBY_DISPLAY_MOBILE", SFSEventHandlers.CMessageLobbyDisplay);
        SFSEventManager.AddEventListener("MSG_LBY_UPD_ROOM", SFSEventHandlers.CMessageLobbyUpdateRoomEvent);
        SFSEventManager.AddEventListener("MSG_MONEY_BONUS", SFSEventHandlers.CMessageMoneyBonusEvent);
        SFSEventManager.AddEventListener("MSG_PURCHASE_DO", SFSEventHandlers.CMessagePurchaseDoEvent);
        SFSEventManager.AddEventListener("MSG_PURCHASE_SEE", SFSEventHandlers.CMessagePurchaseSeeEvent);
        SFSEventManager.AddEventListener("MSG_SERVER_DATA", SFSEventHandlers.CMessageServerDataEvent);
        SFSEventManager.AddEventListener("MSG_SESSION", SFSEventHandlers.CMessageSessionStartEvent);
        SFSEventManager.AddEventListener("MSG_SWITCH_SPECT", SFSEventHandlers.CMessageSwitchSpectEvent);
        SFSEventManager.AddEventListener("MSG_LOBBYONDEMAND", SFSEventHandlers.CMessageLeaderboardsOnDemandEvent);
    }
    /// <summary>
    /// Ads are requested only while no scene load is running.
    /// </summary>
    private void OnShowInterstitialAd(object arg0) {
        if (SceneLoaded) {
            ShowInterstitial();
        }
    }
    
    private void OnSFSPingPongResponse(BaseEvent obj) { }
    /// <summary>
    /// Removes every server command handler that AddListeners registered, along with the connector
    /// callbacks listed here.
    /// </summary>
    public void RemoveListeners() {
        AdvancedConnector.OnSFSExtensionResponse -= SFSExtensionResponse;
        AdvancedConnector.OnSFSConnection -= SFSConnectionResponse;
        AdvancedConnector.OnSFSConnectionLost -= SFSConnectionLostResponse;
        AdvancedConnector.OnSFSLogin -= SFSLoginResponse;
        AdvancedConnector.OnSFSLoginError -= SFSLoginErrorResponse;
        AdvancedConnector.OnSFSLogout -= SFSLogoutResponse;
        EventManager.RemoveEventListener(EventManager.SHUT_DOWN, OnShutDown);
        SFSEventManager.RemoveEventListener("MSG_PING", SFSEventHandlers.QMessagePingEvent);
        SFSEventManager.RemoveEventListener("MSG_ERROR", OnErrorEvent);
        SFSEventManager.RemoveEventListener("MSG_SHUTDOWN", SFSEventHandlers.QMessageShutdownEvent);
        SFSEventManager.RemoveEventListener("MSG_CHAT", SFSEventHandlers.CMessageChatEvent);
        SFSEventManager.RemoveEventListener("MSG_DTIME", SFSEventHandlers.CMessageDailyTimerEvent);
        SFSEventManager.RemoveEventListener("MSG_GAME_CANCEL", SFSEventHandlers.CMessageGameCancelEvent);
        SFSEventManager.RemoveEventListener("MSG_EXIT_PLAYER", SFSEventHandlers.CMessageGameExitPlayerEvent);
        SFSEventManager.RemoveEventListener("MSG_GAME_JOIN", SFSEventHandlers.CMessageGameJoinEvent);
        SFSEventManager.RemoveEventListener("MSG_GAME_NEW_PL", SFSEventHandlers.CMessageGameNewPlayerEvent);
        SFSEventManager.RemoveEventListener("MSG_GAME_START", SFSEventHandlers.CMessageGameStartEvent);
        SFSEventManager.RemoveEventListener("MSG_SYNEVO_BONUS", SFSEventHandlers.CMessageSynevoBonusEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_CHEEV", SFSEventHandlers.CMessageIngameCheevEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_DECLARE", SFSEventHandlers.CMessageIngameDeclareEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_DOUBLES", SFSEventHandlers.CMessageIngameDoublesEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_END", SFSEventHandlers.CMessageIngameEndEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_EXCHANGE", SFSEventHandlers.CMessageIngameExchangeEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_NEXT_TURN", SFSEventHandlers.CMessageIngameNextTurnEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_PICKUP_NEW", SFSEventHandlers.CMessageIngamePickupNewEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_PICKUP_OLD", SFSEventHandlers.CMessageIngamePickupOldEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_SHARE", SFSEventHandlers.CMessageIngameShareEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_START", SFSEventHandlers.CMessageIngameStartEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_TRUMP_DECLARE", SFSEventHandlers.CMessageIngameTrumpDeclareEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_TRUMP_PICK", SFSEventHandlers.CMessageIngameTrumpPickEvent);
        SFSEventManager.RemoveEventListener("MSG_INGAME_TRUMP_UNDO", SFSEventHandlers.CMessageIngameTrumpUndoEvent);
        SFSEventManager.RemoveEventListener("MSG_ITEM_SELECT", SFSEventHandlers.CMessageItemSelectEvent);
        SFSEventManager.RemoveEventListener("MSG_LOBBY_DISPLAY_MOBILE", SFSEventHandlers.CMessageLobbyDisplay);
        SFSEventManager.RemoveEventListener("MSG_LBY_UPD_ROOM", SFSEventHandlers.CMessageLobbyUpdateRoomEvent);
        SFSEventManager.RemoveEventListener("MSG_MONEY_BONUS", SFSEventHandlers.CMessageMoneyBonusEvent);
        SFSEventManager.RemoveEventListener("MSG_PURCHASE_DO", SFSEventHandlers.CMessagePurchaseDoEvent);
        SFSEventManager.RemoveEventListener("MSG_PURCHASE_SEE", SFSEventHandlers.CMessagePurchaseSeeEvent);
        SFSEventManager.RemoveEventListener("MSG_SERVER_DATA", SFSEventHandlers.CMessageServerDataEvent);
        SFSEventManager.RemoveEventListener("MSG_SESSION", SFSEventHandlers.CMessageSessionStartEvent);
        SFSEventManager.RemoveEventListener("MSG_SWITCH_SPECT", SFSEventHandlers.CMessageSwitchSpectEvent);
        SFSEventManager.RemoveEventListener("MSG_LOBBYONDEMAND", SFSEventHandlers.CMessageLeaderboardsOnDemandEvent);
    }
    /// <summary>
    /// Runs any pending shutdown action; when none is pending, nothing happens.
    /// </summary>
    private void OnShutDown(object arg0) {
        Util.Log("OnShutdown...", Color.red);
        CheckForShutDown();
    }
    /// <summary>
    /// A lost connection turns into a DISCONNECT logout, which OnLogout handles.
    /// </summary>
    private void SFSConnectionLostResponse(BaseEvent obj) { 
        Util.Log("Connection lost!");
        DispatchEvent_UserLogoutDisconnect();
    }
    public void DispatchEvent_UserLogoutDisconnect() {
        LocalEventDispatcher.DispatchEvent_UserLogout(LogoutType.DISCONNECT);
    }
    /// <summary>
    /// The failure text goes into extraText, which OnErrorEvent copies to the lock screen for
    /// CLIENT_LOGIN_ERROR, before the main menu is sent back to login.
    /// </summary>
    private void SFSLoginErrorResponse(BaseEvent obj) {
        Util.Log("Login Failed");
        Util.Log(obj.ToString());
        LocalEventDispatcher.DispatchEvent_Error(CreateError("EN", "CLIENT_LOGIN_ERROR", "Login Failed!\n" + obj));
        LocalEventDispatcher.DispatchEvent_MainMenuToLogin();
    }
    /// <summary>
    /// Setting the previous scene to NONE makes UserWasInGameScene false after a fresh login.
    /// </summary>
    private void SFSLoginResponse(BaseEvent obj) {
        Util.Log("Logged in!");
        PreviousRummyMeldScene = RummyMeldScene.NONE;
        // This writes the field directly, so Update resumes draining the events queued since the
        // logout.
        _isDisconnected = false;
    }

    /// <summary>
    /// Both profiles are cleared before the Facebook logout. A DISCONNECT logout is dispatched only
    /// when the logout did not come from LogoutAndFBLogin.
    /// </summary>
    private void SFSLogoutResponse(BaseEvent obj) {
        Util.Log("Logged out!");
        LocalUserData.UserPublicProfile = null;
        LocalUserData.UserPrivateProfile = null;
        Util.Log("User profile NULLED!");
        FacebookManager.Logout();
        if (!LoginFromFacebook) {
            LocalEventDispatcher.DispatchEvent_UserLogout(LogoutType.DISCONNECT);
        }
    }
    private void SFSConnectionResponse(BaseEvent obj)
    {
        Util.Log("Connected");
        if (AutoLogin) {
            MainMenuGUI.Instance.Login();
        }
    }
    /// <summary>
    /// The "data" class object is unwrapped from the extension parameters. It is queued instead of
    /// handled at once, so handlers run on a later frame in Update, and only when a scene is
    /// loaded.
    /// </summary>
    private void SFSExtensionResponse(BaseEvent evt) {
        string cmd = evt.Params["cmd"] as string;
        object data = ((SFSObject) evt.Params["params"]).GetClass("data");
        Log(cmd + " | PARAMS: " + data);
        AddEventToQueue(cmd, data);
    }

    /// <summary>
    /// Events stay in arrival order; the queue has no size limit and does not merge duplicate
    /// commands.
    /// </summary>
    private void AddEventToQueue(string command, object data) {
        SfsEventsQueue.Enqueue(new SFSCustomEvent{CommandName = command, ClassObject = data});
        Util.Log("Added Event "+ command + " to SfsEventQueue with data: "+ data + " count: " + SfsEventsQueue.Count, Color.yellow);
    }

    /// <summary>
    /// Prints a timestamp and a yellow COMMAND label using rich-text colour tags.
    /// </summary>
    void Log(object s) {
        Util.Log(Util.LogTimeStamp() + " <color=" + ColorX.ToHex(Color.yellow, true) + ">COMMAND: </color>" + s);
    }
    void Log2(object s) {
        Util.Log("Overlord | " + s);
    }
    /// <summary>
    /// The shutdown action runs once: it is cleared after it runs, so later checks return false
    /// until the next shutdown message.
    /// </summary>
    public bool CheckForShutDown() {
        // A true result tells OnGameSceneLoadComplete to skip its game setup.
        if(OnShutDownEventAction != null) {
            OnShutDownEventAction();
            OnShutDownEventAction = null;
            return true;
        }
        return false;
    }
    public void ExitRoom() {
        Util.Log("Exit room...");
        if (SfsConnector != null) {
            SfsConnector.ExitRoom();
        }
    }
    public bool IsSecondCameraActive() {
        return MagnifyGlass != null && MagnifyGlass.IsActive;
    }
    /// <summary>
    /// In-game requests carry TOKEN, so they need MatchData; lobby requests such as chat, daily
    /// bonus and ping are sent without it. A null pickups, melds or stolen list is sent as null.
    /// </summary>
    public void SendRequestDiscard(PieceScript pieceScript, ArrayList pickups = null, ArrayList melds = null, ArrayList stolen = null) {
        Util.Log("Discarded PieceCode: " + Util.LogCardNumberAndColor(pieceScript.PieceCode, true));
        CReqdataIngameDiscard data = new CReqdataIngameDiscard();
        data.card_code = pieceScript.PieceCode;
        data.pickups = pickups;
        data.melds = melds;
        data.stolen = stolen;
        SfsConnector.SendRequest(CReqdataIngameDiscard.COMMAND_NAME, data, TOKEN);
    }
    [ContextMenu("SendRequestLeaderboardsOnDemand")]
    public void SendRequestLeaderboardsOnDemand() {
        CReqLeaderboardsOnDemand data = new CReqLeaderboardsOnDemand();
        SfsConnector.SendRequest(CReqLeaderboardsOnDemand.COMMAND_NAME, data);
    }
    public void SendRequestDeclareDoubles(PieceScript pieceScript) {
        Util.Log("DeclareDeouble PieceCode: " + Util.LogCardNumberAndColor(pieceScript.PieceCode, true));
        CReqdataIngameDeclare data = new CReqdataIngameDeclare();
        data.card_code = pieceScript.PieceCode;
        SfsConnector.SendRequest(CReqdataIngameDeclare.COMMAND_NAME, data, TOKEN);
    }
    public void SendRequestPickUpNew() {
        CReqdataIngamePickupNew data = new CReqdataIngamePickupNew();
        SfsConnector.SendRequest(CReqdataIngamePickupNew.COMMAND_NAME, data, TOKEN);
    }
    /// <summary>
    /// The optional object argument lets this method serve as the DAILY_BONUS_REQUEST listener. The
    /// reward splash is shown before the request goes out.
    /// </summary>
    public void SendRequestDailyBonus(object arg0 = null) {
        Util.Log("SendRequestDailyBonus...");
        RewardAnimator.Show();
        var data = new CReqdataDailyBonus();
        SfsConnector.SendRequest(CReqdataDailyBonus.COMMAND_NAME, data);
    }
    public void SendRequestDeclareTrump() {
        CReqdataIngameTrumpDeclare data = new CReqdataIngameTrumpDeclare();
        SfsConnector.SendRequest(CReqdataIngameTrumpDeclare.COMMAND_NAME, data, TOKEN);
    }
    public void SendRequestRefuseGame() {
        CReqdataIngameRefuse data = new CReqdataIngameRefuse();
        SfsConnector.SendRequest(CReqdataIngameRefuse.COMMAND_NAME, data, TOKEN);
    }
    public void SendRequestPickUpTrump() {
        CReqdataIngameTrumpGet data = new CReqdataIngameTrumpGet();
        SfsConnector.SendRequest(CReqdataIngameTrumpGet.COMMAND_NAME, data, TOKEN);
    }
    public void SendRequestTrumpUndo() {
        CReqdataIngameTrumpUndo data = new CReqdataIngameTrumpUndo();
        SfsConnector.SendRequest(CReqdataIngameTrumpUndo.COMMAND_NAME, data, TOKEN);
    }
    [ContextMenu("SendRequestChat")]
    public void SendRequestChat(string text) {
        CReqdataChat data = new CReqdataChat();
        data.text = text;
        SfsConnector.SendRequest(CReqdataChat.COMMAND_NAME, data);
    }
    /// <summary>
    /// The index is sent as is, with no range check on this side.
    /// </summary>
    public void SendRequestSwitchStatus(int index) {
        CReqdataSwitchStatus data = new CReqdataSwitchStatus();
        data.screen_index = index;
        SfsConnector.SendRequest(CReqdataSwitchStatus.COMMAND_NAME, data);
    }
    public void LoadGameScene(Action onComplete = null) {
        Log("LoadGameScene...");
        StartCoroutine(LoadSceneWithProgress("GameScene", () => {
                OnGameSceneLoadComplete(onComplete);
            }));
    }
    /// <summary>
    /// If a shutdown action was pending, only that action runs and the game scene is not set up.
    /// Otherwise the camera and canvas are fitted, the loading screen exits and then calls
    /// onComplete, and guests get a banner ad request.
    /// </summary>
    private void OnGameSceneLoadComplete(Action onComplete)
    {
        if (!CheckForShutDown())
        {
            AdjustCameraAndUiSize();
            LoadingScreen.ExitViewport(onComplete);
            if (LocalUserData.IsGuest)
            {
                LocalEventDispatcher.DispatchEvent(EventManager.REQUEST_BANNER_AD, true);
            }
        }
    }
    public void ExitRoomAndLoadMainMenuScene() {
        if (SfsConnector != null) {
            SfsConnector.ExitRoom();
        }
        LoadMainMenuScene();
    }
    /// <summary>
    /// The overload without arguments only logs when the load completes.
    /// </summary>
    public void LoadMainMenuScene() {
        LoadMainMenuScene(OnMainMenuSceneLoadComplete);
    }
    public void OnMainMenuSceneLoadComplete() {
        Util.Log("Load MainMenu Scene Complete!");
    }
    /// <summary>
    /// The flag tells lobby listeners whether the player is coming back from a match.
    /// </summary>
    public void InitMainMenuSceneLobby(bool returnFromGameScene = false) {
        LocalEventDispatcher.DispatchEvent_InitLobby(returnFromGameScene);
    }
    public void LoadMainMenuScene(Action onComplete) {
        StartCoroutine(LoadSceneWithProgress("MainMenuScene", onComplete));
    }
    /// <summary>
    /// SceneLoaded is cleared first, which pauses queue draining and destroys the banner ad. Reward
    /// animations and all sounds stop before the async load starts.
    /// </summary>
    IEnumerator LoadSceneWithProgress(string sceneName, Action onComplete = null) {
        Util.Log("LoadSceneWithProgress... " + sceneName);
        SceneLoaded = false;  
        RewardAnimator.StopAnimations();
        DigitalRuby.SoundManagerNamespace.SoundManager.StopAll();
        AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
        LoadingScreen.EnterViewport();
        // A load can finish before any frame sees 0.9; progress then reads 1, so the check below
        // still completes it.
        while (true) {
            Util.Log("Scene: " + sceneName + " %: " + async.progress * 100);
            LoadingScreen.UpdateProgressBar(async.progress);
            // Once progress reaches 0.9, the bar is shown full and the coroutine waits one more
            // second before setting SceneLoaded. Queued server events stay held during that
            // second, and onComplete runs after SceneLoaded is true.
            if (async.progress >= 0.9f) {
                LoadingScreen.UpdateProgressBar(1.0f);
                yield return new WaitForSeconds(1.0f);
                SceneLoaded = true;
                if (onComplete != null) {
                    onComplete();
                }
                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Each assignment also sets CurrentRummyMeldScene from the active scene's name, which moves
    /// the old value into PreviousRummyMeldScene. Clearing the flag also destroys the banner ad.
    /// </summary>
    public static bool SceneLoaded {
        get { return _sceneLoaded; }
        set {
            _sceneLoaded = value;
            Util.Log(" ");
            Util.Log("SceneLoaded: " + _sceneLoaded, Color.cyan);
            Util.Log(" ");
            CurrentRummyMeldScene = GetActiveScene();
            if (!value) {
                LocalEventDispatcher.DispatchEvent(EventManager.DESTROY_BANNER_AD);
            }
        }
    }
    /// <summary>
    /// The shop is searched first and its first match is returned at once, so an id in both lists
    /// uses the shop icon. Returns an empty string when neither list has the id.
    /// </summary>
    public static string GetItemSmallURL(int id) {
        string itemURL = string.Empty;
        for (int i = 0; i < LocalUserData.GameShop.Count; i++) {
            CItemS item = (CItemS) LocalUserData.GameShop[i];
            if (item.id == id) {
                return item.icon_small;
            }
        }
        for (int i = 0; i < LocalUserData.GameCollection.Count; i++) {
            CCollectibleS collectible = (CCollectibleS) LocalUserData.GameCollection[i];
            if (collectible.id == id) {
                itemURL = collectible.icon_small;
                break;
            }
        }
        return itemURL;
    }
    /// <summary>
    /// Sets the localization code, then builds the text dictionary from every language whose Tag
    /// equals the code exactly. An unknown code gives an empty dictionary, and a repeated text tag
    /// makes ToDictionary throw before the preference is saved.
    /// </summary>
    public void SetLanguage(string languageISO) {
        LocalizationManager.CurrentLanguageCode = languageISO;
        CurrentLanguageDictionary = RegionalTextsManager.LoadXML().Languages.Where(l => l.Tag == languageISO).SelectMany(l => l.Texts).ToDictionary(t => t.Tag, t => t.Text);
        SaveLanguagePrefference(languageISO);
        LocalEventDispatcher.DispatchEvent(EventManager.CHANGE_LANGUAGE);
    }
    private void SaveLanguagePrefference(string languageISO) {
        PlayerPrefs.SetString(DataValues.LANGUAGE_PPREF_KEY, languageISO);
        PlayerPrefs.Save();
        Util.Log("SAVED Language ISO Pref: " + languageISO);
    }
    /// <summary>
    /// Returns null in any scene other than the two known ones.
    /// </summary>
    public Canvas GetCurrentCanvas() {
        if (IsGameScene()) {
            Util.Log("Main Canvas: " + MainGameCanvas.name);
            return MainGameCanvas;
        }
        else if (IsLobbyScene()) {
            Util.Log("Main Canvas: " + MainMenuCanvas.name);
            return MainMenuCanvas;
        }
        return null;
    }
    public void EnableHTTPS() {
        
    }
    public void EnableHTTP() {
        
    }
    /// <summary>
    /// Does nothing outside the game scene. Inside it, match data is cleared only when GameGUI
    /// exists.
    /// </summary>
    public void CleanUp() {
        Util.Log("Overlord CleanUp...");
        if (!IsGameScene()) {
            return;
        }
        if (GameGUI.Instance != null) {
            GameGUI.Instance.CleanUpClient();
            GameGUI.Instance.ClearMatchData();
        }
    }
    /// <summary>
    /// With a player id, the given message goes to that player. With none, it asks OneSignal for
    /// this device's ids and sends a fixed self-addressed notification instead.
    /// </summary>
    public void PostPushNotication(string pushNotifUserId, string message) {
        if (!String.IsNullOrEmpty(pushNotifUserId)) {
            PushNotifWithMessage( pushNotifUserId,  message);
        }
        else {
            OneSignal.IdsAvailable(IdsAvailableDelegate);
        }
    }
    /// <summary>
    /// Sends to the id that OneSignal reports for this device, with the text keyed by the "en"
    /// language.
    /// </summary>
    private void IdsAvailableDelegate(string playerid, string pushtoken) {
        string oneSignalDebugMessage = string.Empty;
        var notification = new Dictionary<string, object>();
        notification["contents"] = new Dictionary<string, string>() { { "en", "Self Sent Notification" } };
        notification["include_player_ids"] = new List<string>() { playerid };
        OneSignal.PostNotification(notification, (responseSuccess) => {
            oneSignalDebugMessage = "Notification posted successful! Delayed by about 30 secounds to give you time to press the home button to see a notification vs an in-app alert.\n" + ANMiniJSON.Json.Serialize(responseSuccess);
        }, (responseFailure) => {
            oneSignalDebugMessage = "Notification failed to post:\n" + ANMiniJSON.Json.Serialize(responseFailure);
        });
        // Logs whatever the callbacks have set by the time PostNotification returns; if they run
        // later, the logged text is empty.
        Util.Log("OneSignal Debug Message: IdsAvailableDelegate: " + oneSignalDebugMessage);
    }
    private void PushNotifWithMessage( string playerid, string message) {
        string oneSignalDebugMessage = string.Empty;
        var notification = new Dictionary<string, object>();
        notification["contents"] = new Dictionary<string, string>() { { "en", message } };
        notification["include_player_ids"] = new List<string>() { playerid };
        OneSignal.PostNotification(notification, (responseSuccess) => {
            oneSignalDebugMessage = "Notification posted successful!.\n" + ANMiniJSON.Json.Serialize(responseSuccess);
        }, (responseFailure) => {
            oneSignalDebugMessage = "Notification failed to post:\n" + ANMiniJSON.Json.Serialize(responseFailure);
        });
        Debug.Log("OneSignal Debug Message: PushNotifWithMessage: " + oneSignalDebugMessage);
    }
    /// <summary>
    /// On pause, the log is written to file, with any exception swallowed so the banner is still
    /// destroyed. On resume, a banner is requested again after two seconds.
    /// </summary>
    public void OnApplicationPause(bool pause) {
        Focus = !pause;
        Util.Log("OnApplicationPause " + Focus);
        if (!Focus) {
            try {
                WriteLogToFile();
            } catch (Exception) {
                
            }
            LocalEventDispatcher.DispatchEvent(EventManager.DESTROY_BANNER_AD);
        }
        else {
            StartCoroutine(RequestBannerAfterSeconds(2.0f));
        }
    }
    /// <summary>
    /// The guest check runs after the wait, so a login during those two seconds is taken into
    /// account.
    /// </summary>
    private IEnumerator RequestBannerAfterSeconds(float seconds) {
        yield return new WaitForSeconds(seconds);
        if (LocalUserData.IsGuest) {
            LocalEventDispatcher.DispatchEvent(EventManager.REQUEST_BANNER_AD, true);
        }
    }
    /// <summary>
    /// Writes only when WRITE_LOG is enabled in OverlordData.
    /// </summary>
    private void WriteLogToFile() {
        if (OverlordData.WRITE_LOG) {
            Util.WriteToFile();
        }
    }
    public void OnApplicationQuit() {
        WriteLogToFile();
    }
    public void SendRequestPing() {
        var data = new CReqdataPing();
        SfsConnector.SendRequest(CReqdataPing.COMMAND_NAME, data);
    }
    public static void IsGuestLoggedIn() {
        LocalEventDispatcher.DispatchEvent_GuestLogin();
    }
    /// <summary>
    /// When ads are disabled in OverlordData, this logs and returns before any ad code runs.
    /// </summary>
    public void ShowInterstitial()
    {
        if (HasInterstitialsDisabled()) {
            Util.LogError("Interstitial not shown because it runs on dev environment!");
            return;
        }
    }
    private bool HasInterstitialsDisabled() {
        return !OverlordData.ENABLE_ADS;
    }
    public bool IsDebugBuild() {
        return Debug.isDebugBuild;
    }
    /// <summary>
    /// Player indices are 1-based seat numbers, so index 3 reads Seats[2]. An index of 0 or less,
    /// or no GameGUI or match, gives " - ".
    /// </summary>
    public string GetCurrentPlayerName() {
        if (GameGUI.Instance && MatchData != null && MatchData.CurrentPlayerIndex > 0) {
            return GameGUI.Instance.SeatsManager.Seats[MatchData.CurrentPlayerIndex - 1].UserName;            
        }
        return " - ";
    }
    /// <summary>
    /// Winner entries are 1-based seat numbers. Winners [1, 3] give "&lt;seat 0 name&gt; &amp;
    /// &lt;seat 2 name&gt;", and a single winner gives just that name.
    /// </summary>
    public string GetWinnersNames() {
        if (GameGUI.Instance && MatchData != null && MatchData.Winners.Count > 0) {
            string winnersString = string.Empty;       
            if (MatchData.Winners.Count > 1) {
                for (int i = 0; i < MatchData.Winners.Count; i++) {
                    winnersString += GameGUI.Instance.SeatsManager.Seats[(int) MatchData.Winners[i] - 1].UserName;                    
                    if (i + 1 < MatchData.Winners.Count) {
                        winnersString += " & ";
                    }
                }
            }
            else {
                winnersString = GameGUI.Instance.SeatsManager.Seats[(int) MatchData.Winners[0] - 1].UserName + string.Empty;
            }
            return winnersString;
        }
        return " - ";
    }
    /// <summary>
    /// Uses the same 1-based seat mapping as GetCurrentPlayerName.
    /// </summary>
    public string GetRefuserName() {
        if (GameGUI.Instance && MatchData != null && MatchData.RefuserPlayerIndex > 0) {
            return GameGUI.Instance.SeatsManager.Seats[MatchData.RefuserPlayerIndex - 1].UserName;
        }
        return " - ";
    }
    public void Login(string id, string token) {
        SfsConnector.Login(id, token);
    }
    /// <summary>
    /// Ignored when no match is loaded. A joining player is never the local client, starts with no
    /// melds, and a join event follows.
    /// </summary>
    public void AddPlayer(CMessageGameNewPlayer data) {
        if (MatchData == null) {
            return;
        }
        MatchData.Players.Add(new CPlayerS() {
            is_active = data.active,
            is_me = false,
            screen_index = data.index,
            public_profile = data.profile,
            money = data.money,
            melds = null
        });
        LocalEventDispatcher.DispatchEvent_PlayerJoin();
    }
    public void Clear_GameData() {
        MatchData = null;
    }
    /// <summary>
    /// The profile-change event fires only when the item's sprite is already cached in
    /// AssetDictionary. UpdateItemPreset then repeats the lookup, and stores both the sprite and
    /// the icon URL only on a hit.
    /// </summary>
    public static void OnItemSelect(CMessageItemSelect data) {
        Sprite sprite = null;
        if (AssetDictionary.TryGetValue(DataValues.ITEM_KEY + data.item_id, out sprite)) {
            LocalEventDispatcher.DispatchEvent_ProfileItemChange(sprite);
        }
        UpdateItemPreset(data.shop_icon, data.item_id);
    }
    public static void UpdateItemPreset(string url, int itemId) {
        Sprite sprite = null;
        if (AssetDictionary.TryGetValue(DataValues.ITEM_KEY + itemId, out sprite)) {
            LocalUserData.ItemProfileSprite = sprite;
            LocalUserData.UserPublicProfile.shop_icon = url;
        }
    }
   
    public void EnableAudio() {
        global::AudioManager.EnableAudio(true);
    }
    public void DisableAudio() {
        global::AudioManager.EnableAudio(false);
    }
    /// <summary>
    /// At most one queued server event is handled per frame, so five events that arrive together
    /// are handled over the next five frames. While a touch is down, its pointer data goes to the
    /// frame rate manager; otherwise the manager only updates its remaining time.
    /// </summary>
    void Update() {
        if (SceneLoaded && (!_isDisconnected)) {
            if (!SfsEventsQueue.IsEmpty) {
                SFSCustomEvent evt = SfsEventsQueue.Dequeue();
                SFSEventManager.TriggerEvent(evt.CommandName, evt.ClassObject);
            }
        }
        if (InputModule != null && FrameRateManager != null) {
            if (Input.touchCount > 0) {
                FrameRateManager.Update(InputModule.GetTouchPointerData(Input.GetTouch(0)));
            } else {
                FrameRateManager.CalculateTimeRemaining();
            }
        }
    }
    /// <summary>
    /// A guest gets the guest-login event instead of the invite dialog.
    /// </summary>
    public void Facebook_InviteFriends() {
        if (LocalUserData.IsGuest) {
            LocalEventDispatcher.DispatchEvent_GuestLogin();
        }
        else {
            FacebookManager.InviteFriends();
        }
    }
    /// <summary>
    /// This overload leaves extraText null; use the three-argument overload when the lock screen
    /// should show extra text.
    /// </summary>
    public static QMessageError CreateError(string behavior, string type) {
        return new QMessageError() {
            behavior = behavior,
            type = type
        };
    }
    public static QMessageError CreateError(string behavior, string type, string extraText) {
        return new QMessageError() {
            behavior = behavior,
            type = type,
            extraText = extraText
        };
    }
    public static void NotifyBugsnag(Exception exception) {
        DebugRobot.Notify(exception);
    }
    
    public void RequestInterstitialBanner(bool b) {

    }
    
    public void RequestThenShowInterstitial() {
        Util.Log("RequestThenShowInterstitial...");
        if (SceneLoaded)
        {
        }
    }
    public void ShowRewardedVideo(bool showOnAvailable = false, bool withVCO = false, bool notifyUser = false) {
        MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToMain();
    }
    /// <summary>
    /// Maps the active scene by exact name; any other name, including a renamed scene, gives NONE.
    /// </summary>
    public static RummyMeldScene GetActiveScene() {
        switch (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
        {
            case "GameScene":
                return RummyMeldScene.GAME_SCENE;
            case "MainMenuScene":
                return RummyMeldScene.LOBBY_SCENE;
            default:
                return RummyMeldScene.NONE;                
        }
    }
    public static bool IsGameScene()
    {
        return GetActiveScene() == RummyMeldScene.GAME_SCENE;
    }
    public static bool IsLobbyScene()
    {
        return GetActiveScene() == RummyMeldScene.LOBBY_SCENE;
    }
    /// <summary>
    /// Worked case: a load from game to lobby sets Current and Previous to GAME while unloading,
    /// then Current to LOBBY with Previous still GAME, so this returns true. SFSLoginResponse
    /// resets Previous to NONE.
    /// </summary>
    public static bool UserWasInGameScene()
    {
        return PreviousRummyMeldScene == RummyMeldScene.GAME_SCENE;
    }
    public void RequestAndShowBannerAd() {
        LocalEventDispatcher.DispatchEvent(EventManager.REQUEST_BANNER_AD, true);
    }
    public enum RummyMeldScene
    {
        LOBBY_SCENE,
        GAME_SCENE,
        NONE
    }
    public enum LogoutType {
        DISCONNECT,
        FACEBOOK,
        ON_DEMAND
    }

    public void SendRequestPickUpOld() {
        CReqdataIngamePickupOld data = new CReqdataIngamePickupOld();
        SfsConnector.SendRequest(CReqdataIngamePickupOld.COMMAND_NAME, data, TOKEN);
    }
    public void SendRequestEndGame(ArrayList boardMeldGroupsList) {
        CReqdataIngameEnd data = new CReqdataIngameEnd();
        data.card_formations = boardMeldGroupsList;
        SfsConnector.SendRequest(CReqdataIngameEnd.COMMAND_NAME, data, TOKEN);
    }
    /// <summary>
    /// Compares the current player's index with the client's seat index; both must come from the
    /// same MatchData, which must not be null.
    /// </summary>
    public bool ConfirmClientTurn() {
        return MatchData.CurrentPlayerIndex == MatchData.ClientSeatIndex;
    }
    /// <summary>
    /// True while the previous turn belonged to the client, that is, right after the client's turn
    /// has passed.
    /// </summary>
    public bool ConfirmClientTurnJustPasse() {
        return MatchData.PreviousPlayerIndex == MatchData.ClientSeatIndex;
    }
}
