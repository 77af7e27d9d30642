/*
 * Wraps a SmartFox client in a singleton MonoBehaviour that persists across scene loads. Connect
 * builds a fresh client, registers event and log listeners, and connects using the static host and
 * port plus the game zone. Because ThreadSafeMode is on, queued server events are dispatched only
 * when Update calls ProcessEvents, so every handler runs on the main thread. Handlers forward
 * events to the static Action hooks that other code subscribes to. Login and LoginAsGuest connect
 * first when needed and leave a LoginCallback that OnConnection runs on success. A connection
 * retry starts a five-second timer that disconnects and dispatches a logout unless a resume
 * cancels it first.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Exceptions;
using Sfs2X.Protocol.Serialization;
using System.Reflection;
using com.renredex.goxlib.model;

/** Advanced Interface to SmartFoxServer.
 */
public class AdvancedConnector : MonoBehaviour {

	/// <summary>
	/// Public hooks start as empty delegates, so invoking them needs no subscriber; the handlers
	/// still null-check them because any code can assign null to these public fields.
	/// </summary>
	public static Action<BaseEvent> OnSFSConnection = delegate { };
	public static Action<BaseEvent> OnSFSPingPong = delegate { };
	public static Action<BaseEvent> OnSFSConnectionLost = delegate { };
	public static Action<BaseEvent> OnSFSLogin = delegate { };
	public static Action<BaseEvent> OnSFSLogout = delegate { };
	public static Action<BaseEvent> OnSFSLoginError = delegate { };
	public static Action<BaseEvent> OnSFSExtensionResponse = delegate { };

    public bool UseAccessTablet;

    //Make Singleton
    private static AdvancedConnector _instance;
    /// <summary>
    /// Lazily looks up the scene's connector on first access and caches it; this returns null while
    /// no AdvancedConnector exists in the loaded scenes.
    /// </summary>
    public static AdvancedConnector Instance
	{
		get{
			if( _instance == null)
			{
				_instance = FindObjectOfType<AdvancedConnector>();
			}
			return _instance;
		}
	}
	private bool isConnected = false;
    private SmartFox sfs;
	
    private static int currentTcpPort = 80;
    private static string currentHost = "172.22.22.2";

    /// <summary>
    /// One-shot continuation run by OnConnection after a successful connect; Login and LoginAsGuest
    /// store a delegate that retries the login and then clears this field.
    /// </summary>
    public static Action LoginCallback;

    private bool _isLoggedIn;

    private static bool _useWss;
    private bool _useHttp = false;

    public static bool IsSynevoBoxDevEnv {
        get {
            return (AdvancedConnector.CurrentHost == "172.22.22.2");
        }
    }

    /// <summary>
    /// Holds the running five-second disconnect timer so OnConnectionResume can stop it; it is null
    /// when no timer has been started or after the timer fires.
    /// </summary>
    private IEnumerator DisconnectEnumerator = null;

    /// <summary>
    /// This is false when no client exists yet or after the client reference has been dropped.
    /// </summary>
    public bool IsConnected {
        get { return Sfs != null && Sfs.IsConnected; }
    }

    /// <summary>
    /// The value is read only when ConfigSFS runs, so it must be set before Connect to take effect.
    /// </summary>
    public static string CurrentHost {
        get {
            return currentHost;
        }
        set {
            currentHost = value;
            switch (currentHost) {
                case "172.22.22.2": //current
                    break;
                case "203.0.113.23": //main
                    break;
                case "wss.gameserver.example": //wss
                    break;
            }
            Util.LogError("SFS Host: " + currentHost);

            // Mirrors the value into the main menu's Host text field, but only while that menu
            // instance exists.
            if (MainMenuGUI.Instance) {
                MainMenuGUI.Instance.Host.text = currentHost;
            }
        }
    }

	public static int CurrentTcpPort {
        get {
            return currentTcpPort;
        }
        set {
            currentTcpPort = value;
            Util.LogError("SFS Port: " + currentTcpPort);
            
            if (MainMenuGUI.Instance) {
                // Concatenating with String.Empty turns the int into the text the field needs,
                // e.g. 80 becomes "80".
                MainMenuGUI.Instance.Port.text = currentTcpPort + String.Empty;
            }
        }
	}

    public SmartFox Sfs {
        get {
            return sfs;
        }
        set {
            sfs = value;
            Util.LogError("SFS is... " + (sfs == null ? "null" : "not null"));
        }
    }

    private void Awake() {
        // The first connector to wake becomes the singleton; any later duplicate destroys its
        // whole GameObject, so only one client pump runs.
        if (Instance == this) {
            DontDestroyOnLoad(this);
            Init();
        }
        else {
            Destroy(gameObject);
        }
    }

    private void Init() {
        // LoginCallback is static, so it outlives instances and is cleared here to drop any
        // continuation left from before.
        LoginCallback = null;
    }

    // Use this for initialization
    void Start () {
        // Get reference to running Assembly (required for custom DataObjects)
        DefaultSFSDataSerializer.RunningAssembly = Assembly.GetExecutingAssembly();
    }

	// Update (called once per frame)
	void Update () {
		// Without this pump, thread-safe mode would queue events forever and no handler below
		// would ever fire.
		if (Sfs != null) {
			Sfs.ProcessEvents();
		}
	}
    
    /// <summary>
    /// This toggles the connection: if a client is already connected, calling it disconnects
    /// instead of reconnecting.
    /// </summary>
    public void Connect() {
        if (Sfs == null || !Sfs.IsConnected) {
            // Every connect attempt creates a new client, and the listeners are attached to that
            // new instance before connecting.
            SetupSFS();
            AddSFSListeners();
            AddSFSLogListeners();
            trace("Now connecting...");
            trace("SFS Version: " + Sfs.Version);
            Sfs.Connect(ConfigSFS());
        }
        else {
            Sfs.Disconnect();
        }
    }

    private Sfs2X.Util.ConfigData ConfigSFS() {
        Util.LogError("Configuring SFS Data...");

        ConfigData cfg = new ConfigData();
        cfg.Host = CurrentHost;
        cfg.Port = CurrentTcpPort;
        cfg.Zone = DataValues.GAME_ZONE;

        Util.LogError("SFS: cfg Host " + cfg.Host + " - Port " + cfg.Port);

        return cfg;
    }
    
    private void SetupSFS() {
        Sfs = new SmartFox();
        Sfs.ThreadSafeMode = true;

    }

    private void AddSFSLogListeners() {
        Util.Log("Adding SFS Log Event Listeners...");

        Sfs.AddLogListener(LogLevel.DEBUG, OnDebugMessage);
        Sfs.AddLogListener(LogLevel.INFO, OnInfoMessage);
        Sfs.AddLogListener(LogLevel.WARN, OnWarnMessage);
        Sfs.AddLogListener(LogLevel.ERROR, OnErrorMessage);
    }

    private void AddSFSListeners() {
        Util.Log("Adding SFS Event Listeners...");

        Sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        Sfs.AddEventListener(SFSEvent.CONNECTION_RESUME, OnConnectionResume);
        Sfs.AddEventListener(SFSEvent.CONNECTION_RETRY, OnConnectionRetry);

        Sfs.AddEventListener(SFSEvent.PING_PONG, OnPingPong);

        Sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);

        Sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
        Sfs.AddEventListener(SFSEvent.LOGOUT, OnLogout);
        Sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);

        Sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    private void OnConnectionRetry(BaseEvent evt) {
        Util.Log("");
        Util.Log("------------- CONNECTION RETRY ----------");
        Util.Log("------------- CONNECTION RETRY ----------");
        Util.Log("------------- CONNECTION RETRY ----------");
        Util.Log("");

        // A retry means the socket dropped; if no resume arrives within five seconds, the timer
        // tears the session down.
        StartDisconnectEnumerator();
    }

    //Disconnect if not resume or if we don't logout well
    private void StartDisconnectEnumerator() {
        DisconnectEnumerator = DisconnectEnumeratorMethod();
        Util.GlobalStartCoroutine(DisconnectEnumerator);
    }

    private IEnumerator DisconnectEnumeratorMethod() {
        yield return new WaitForSeconds(5);

        // The field is cleared first so that a later resume does not try to stop a coroutine that
        // has already finished.
        DisconnectEnumerator = null;
        // Drops the client reference after requesting a disconnect, so Update stops pumping and
        // SendRequest falls into its logout path.
        Disconnect();
        this.Sfs = null;

        Overlord.Instance.DispatchEvent_UserLogoutDisconnect();

    }

    private void OnConnectionResume(BaseEvent evt) {
        // Cancels a pending retry timeout, so a connection that recovers in time stays alive.
        if (DisconnectEnumerator != null) {
            Util.GlobalStopCoroutine(DisconnectEnumerator);
        }

        Util.Log("");
        Util.Log("------------- CONNECTION RESUME ----------");
        Util.Log("------------- CONNECTION RESUME ----------");
        Util.Log("------------- CONNECTION RESUME ----------");
        Util.Log("");
    }

    private void OnSocketError(BaseEvent evt) {
        Util.Log("");
        Util.Log("------------- SOCKET ERROR ----------");
        Util.Log("------------- SOCKET ERROR ----------");
        Util.Log("------------- SOCKET ERROR ----------");
        Util.Log("" + evt.ToString());
    }
    
    private void OnPingPong(BaseEvent evt) {
        if (OnSFSPingPong != null) {
            OnSFSPingPong(evt);
        }
    }

    private void trace(string msg) {
        Util.Log("SFS: " + msg, Color.yellow);
    }

    /// <summary>
    /// Detaches every listener that AddSFSListeners and AddSFSLogListeners attached, then drops the
    /// client; it needs a non-null Sfs.
    /// </summary>
    private void reset() {
        Util.Log("Removing Listeners... ");
		Sfs.RemoveEventListener(SFSEvent.CONNECTION, OnConnection);
		Sfs.RemoveEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        Sfs.RemoveEventListener(SFSEvent.CONNECTION_RESUME, OnConnectionResume);
        Sfs.RemoveEventListener(SFSEvent.CONNECTION_RETRY, OnConnectionRetry);

        Sfs.RemoveEventListener(SFSEvent.PING_PONG, OnPingPong);
        
        Sfs.RemoveEventListener(SFSEvent.LOGIN, OnLogin);
		Sfs.RemoveEventListener(SFSEvent.LOGOUT, OnLogout);
		Sfs.RemoveEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);

		Sfs.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);

		Sfs.RemoveLogListener(LogLevel.DEBUG, OnDebugMessage);
		Sfs.RemoveLogListener(LogLevel.INFO, OnInfoMessage);
		Sfs.RemoveLogListener(LogLevel.WARN, OnWarnMessage);
		Sfs.RemoveLogListener(LogLevel.ERROR, OnErrorMessage);

		Sfs = null;
	}
    
    /// <summary>
    /// Public, and it tolerates a null event, so other code can call it directly to trigger the
    /// logout hook without a server event.
    /// </summary>
    public void OnLogout(BaseEvent evt) {
        if (evt != null) {
            Util.Log("OnLogout " + evt.ToString());
        }
        if (OnSFSLogout != null) {
            OnSFSLogout(evt);
        }
    }

    /// <summary>
    /// Wraps obj under the "data" key with PutClass and sends it as an extension request named cmd;
    /// with no client it sends nothing and dispatches a DISCONNECT logout instead.
    /// </summary>
    public void SendRequest(string cmd, object obj) {
		if (Sfs != null) {
			SFSObject sfsobj = new SFSObject();
			sfsobj.PutClass("data", obj);
			trace(Util.LogTimeStamp() + " SendRequest: " + cmd + " " + sfsobj.ToString());
            Sfs.Send(new ExtensionRequest(cmd, sfsobj));
        }
        else {
            Util.Log("SendRequest() " + cmd + " SFS object null....", Color.red);
            LocalEventDispatcher.DispatchEvent_UserLogout(Overlord.LogoutType.DISCONNECT);
        }
    }

    /// <summary>
    /// Same as the two-argument overload, but it also puts the int under "token", e.g. token 7
    /// gives an object holding both "token" and "data".
    /// </summary>
    public void SendRequest(string cmd, object obj, int token) {
        if (Sfs != null) {
            SFSObject sfsobj = new SFSObject();
            sfsobj.PutInt("token", token);
            sfsobj.PutClass("data", obj);

            trace(Util.LogTimeStamp() + "SendRequest: " + cmd + " " + sfsobj.ToString());
            Sfs.Send(new ExtensionRequest(cmd, sfsobj));
        }
        else {
            Util.Log("SendRequest() " + cmd + " SFS object null....", Color.red);
            LocalEventDispatcher.DispatchEvent_UserLogout(Overlord.LogoutType.DISCONNECT);
        }
    }

    public void Login(string t_id, string t_token) {
        // When not connected, this starts a connection and stores a continuation that re-calls
        // Login with the same id and token once OnConnection reports success.
        if (Sfs == null || !Sfs.IsConnected) {
            Connect();
            LoginCallback = delegate () {
                Login(t_id,t_token);
                LoginCallback = null;
            };
            return;
        }

        // Uses the uid-token scheme and always claims tablet access, unlike LoginAsGuest, where
        // UseAccessTablet chooses.
        QLoginInDataS loginData = new QLoginInDataS();
        loginData.scheme = DataValues.CONF_LOGIN_SCHEME_UIDTOKEN;
        loginData.access = DataValues.ACCESS_TABLET;

        SFSObject sfsobj = new SFSObject();
        sfsobj.PutClass("data", loginData);

        Util.Log("Login... ID: " + t_id);

        Util.Log("SFS Data... " + Sfs.Config.Host + " - " + Sfs.Config.Port);



        Util.Log("Sending SFS login request");
        // We push the login data to the Login Request  
        Sfs.Send(new LoginRequest(t_id, t_token, DataValues.GAME_ZONE, sfsobj));
    }

    public void LoginAsGuest() {
        // Follows the same connect-then-retry pattern as Login, with the stored delegate
        // re-running LoginAsGuest.
        if (Sfs == null || !Sfs.IsConnected) {
            Connect();
            LoginCallback = delegate () {
                LoginAsGuest();
                    LoginCallback = null;
            };
            return;
        }

        Util.Log("Assigning guest login credentials...");

        QLoginInDataS loginData = new QLoginInDataS();
        loginData.scheme = DataValues.CONF_LOGIN_SCHEME_GUEST;
        
        // The inspector flag UseAccessTablet chooses the access value sent with the guest login.
        if (UseAccessTablet) {
            loginData.access = DataValues.ACCESS_TABLET;
            Util.Log("Using Access Tablet...");
        } else {
            loginData.access = DataValues.ACCESS_FACEBOOK;
            Util.Log("Using ACCESS_FACEBOOK...");
        }

        SFSObject sfsobj = new SFSObject();
        sfsobj.PutClass("data", loginData);

        Util.Log("SFS Data... " + Sfs.Config.Host + " - " + Sfs.Config.Port);



        Util.Log("Sending SFS guest login request...");
        // We push the login data to the Login Request  
        string id = "-1";
        // The fixed id "-1" and token "1" are passed as the user name and password; the guest
        // scheme in loginData travels alongside them.
        string token = "1";
        Sfs.Send(new LoginRequest(id, token, DataValues.GAME_ZONE, sfsobj));
        Util.Log("Request sent!");
    }


    private void OnConnection(BaseEvent evt) {
        // The library reports the outcome in the "success" parameter; only a successful connect
        // runs the pending login continuation.
        if ((bool)evt.Params["success"]) {
            if (OnSFSConnection != null) {
                OnSFSConnection(evt);
            }
            if( LoginCallback != null ) {
                LoginCallback();
            }
        }
        else {
            Util.LogError("OnConnection Error: " + evt.Params["error"]);
            // A failed connect is reported through the local error channel rather than the
            // connection hook, so OnSFSConnection subscribers never see failures.
            LocalEventDispatcher.DispatchEvent_Error(new com.renredex.goxlib.messages.QMessageError() {
                behavior = "EN",
                type = "EC00"
            });
        }
    }

    private void OnConnectionLost(BaseEvent evt) {
        if (OnSFSConnectionLost != null) {
            OnSFSConnectionLost(evt);
        }
    }

	private void OnLogin(BaseEvent evt) {
		Util.Log("OnLogin " + evt.ToString());
		if (OnSFSLogin != null) {
			OnSFSLogin(evt);
		}
	}

    private void OnLoginError(BaseEvent evt) {
        Util.Log("OnLoginError");
        if (OnSFSLoginError != null) {
            OnSFSLoginError(evt);
        }
    }

    private void OnExtensionResponse(BaseEvent evt) {
        if (OnSFSExtensionResponse != null) {
            OnSFSExtensionResponse(evt);
        }
    }

	public void OnDebugMessage(BaseEvent evt) {
		string message = (string)evt.Params["message"];
		ShowLogMessage("DEBUG", message);
	}

	public void OnInfoMessage(BaseEvent evt) {
		string message = (string)evt.Params["message"];
	}

	public void OnWarnMessage(BaseEvent evt) {
		string message = (string)evt.Params["message"];
		ShowLogMessage("WARN", message);
	}

	public void OnErrorMessage(BaseEvent evt) {
		string message = (string)evt.Params["message"];
		ShowLogMessage("ERROR", message);
	}

    /// <summary>
    /// Adds a level prefix, then goes through trace, which adds "SFS: " and logs in yellow, e.g.
    /// "SFS: [SFS &gt; WARN] text".
    /// </summary>
    private void ShowLogMessage(string level, string message) {
        message = "[SFS > " + level + "] " + message;
        trace(message);
    }

    /// <summary>
    /// This only sends when connected; the server's answer arrives later through OnLogout.
    /// </summary>
    public void Logout() {
        if (Sfs != null && Sfs.IsConnected) {
            Util.Log("Sending SFS LOGOUT request...");
            Sfs.Send(new LogoutRequest());
            Util.Log("Request sent!");
        }
    }

    /// <summary>
    /// Sends an empty room-exit request through SendRequest, so it falls into the same logout path
    /// when there is no client.
    /// </summary>
    public void ExitRoom() {
        com.renredex.goxlib.model.rummyboard.CReqdataRoomExit exitRoom = new com.renredex.goxlib.model.rummyboard.CReqdataRoomExit();
        SendRequest(com.renredex.goxlib.model.rummyboard.CReqdataRoomExit.COMMAND_NAME, exitRoom);
    }
       
    /// <summary>
    /// Needs an existing client; once enabled, the resulting PING_PONG events reach OnSFSPingPong
    /// subscribers.
    /// </summary>
    public void EnableLagMonitor() {
        Sfs.EnableLagMonitor(true);
    }

    /// <summary>
    /// Does nothing when there is no client or it is not connected; otherwise it asks the library
    /// to close the connection.
    /// </summary>
    public void Disconnect() {
        if (Sfs != null && Sfs.IsConnected) {
            Sfs.Send(new ManualDisconnectionRequest());
        }
    }
}
