/*
 * Wraps the Facebook Unity SDK for start-up, login, app-link handling, sharing, invites and canvas
 * payments, and reports results through LocalEventDispatcher events. Init starts the SDK when
 * needed, and then FacebookInitialize either runs a login that was waiting for the SDK or resumes
 * a session that is already logged in, and then fetches app links. The login path runs in callback
 * order: read-permission login, stored credentials, a Graph "/me" profile request, a server login
 * request with credentials and profile, then OnFBLoginResponse. That response fills
 * Overlord.AppLinkTagsActionsDictionary from its ads data, and HandleAppLinkResult later matches
 * app-link target URLs against those tags.
 */
using Facebook.Unity;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FacebookWrapper : MonoBehaviour
{
    private AccessToken _fbAccessToken;
    private string _fbLoginCredentials;
    private bool _isFbLogin;
    /// <summary>
    /// Set by FacebookAuthenticate when login is asked for before the SDK is initialized, so that
    /// FacebookInitialize runs the login once Init completes; it is cleared as soon as it is used.
    /// </summary>
    private bool _initOnFacebookLogin;

    public const string FB_ERR_LOGIN = "FB_ERR_LOGIN";
    public const string FB_ERR_PAYMENT = "FB_ERR_PAYMENT";
    public const string FB_ERR_INIT = "FB_ERR_INIT";

    public Action<IResult> OnAuthError;
    public Action<IResult> OnPaymentError;

    private IGraphResult _profile;

    /// <summary>
    /// Read permissions requested at every interactive login.
    /// </summary>
    private List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };
    /// <summary>
    /// Graph path for the profile request; its result is kept in Profile and sent with the stored
    /// credentials to the server login request.
    /// </summary>
    private string meQueryString = "/me?fields=id,name,last_name,first_name,picture,email";

    public AccessToken FBAccessToken { get => _fbAccessToken; set => _fbAccessToken = value; }
    /// <summary>
    /// Reads FB.IsLoggedIn live and writes a log line on every read, so each check appears in the
    /// log.
    /// </summary>
    public bool isFBLogin { get { Log("Facebook User " + (FB.IsLoggedIn ? "Logged In! " : "NOT Logged In!")); return FB.IsLoggedIn; } }
    public string FBLoginCredentials
    {
        get
        {
            if (PlayerPrefs.HasKey(DataValues.FBLoginCreds))
            {
                return PlayerPrefs.GetString(DataValues.FBLoginCreds);
            }
            else
            {
                return PlayerPrefs.GetString(DataValues.FBLoginCreds);
            }
        }
        // Persists the value to PlayerPrefs at once with Save, so a later launch can resume a
        // session without a new login result.
        set
        {
            _fbLoginCredentials = value;
            PlayerPrefs.SetString(DataValues.FBLoginCreds, _fbLoginCredentials);
            PlayerPrefs.Save();
        }
    }
    public IGraphResult Profile { get => _profile; set => _profile = value; }

    /// <summary>
    /// Entry point for start-up: initializes the SDK if needed, otherwise goes straight to the
    /// post-init setup; either way SetUp runs, from InitCallback in the first case.
    /// </summary>
    public void Init()
    {
        Util.Log("Facebook Initialized check...");

        if (!FB.IsInitialized)
        {
            FacebookInit();
        }
        else
        {
            SetUp();
        }
    }

    /// <summary>
    /// FacebookInitialize runs before ActivateApp, so a pending login or session resume starts
    /// first.
    /// </summary>
    private void SetUp()
    {
        FacebookInitialize();
        FacebookActivateApp();
    }

    private void FacebookInit()
    {
        Util.Log("Facebook Init...");
        FB.Init(InitCallback, OnHideUnity, null);
    }

    /// <summary>
    /// Called by the SDK when FB.Init finishes; when the SDK is still not initialized, an
    /// FB_ERR_INIT error event is sent and setup does not run.
    /// </summary>
    private void InitCallback()
    {
        Util.Log("Facebook InitCallback...");

        if (FB.IsInitialized)
        {
            SetUp();
        }
        else
        {
            Util.Log("Failed to Initialize the Facebook SDK...");
            LocalEventDispatcher.DispatchEvent_Error(new com.renredex.goxlib.messages.QMessageError
            {
                type = FB_ERR_INIT,
                behavior = "EN",
                extraText = "Facebook Initialization Error! Please Restart the App!"
            });
        }
    }

    /// <summary>
    /// Handlers are only attached when MainMenuGUI.Instance exists; otherwise OnAuthError and
    /// OnPaymentError stay as they were, and CallOnAuthError and CallOnPaymentError do nothing if
    /// they are null.
    /// </summary>
    private void SetupCallbacks()
    {
        if (MainMenuGUI.Instance)
        {
            Util.Log("Setup Facebook Callbacks...");
            OnAuthError = FacebookLoginError;
            OnPaymentError = FacebookPaymentError;
        }
    }

    /// <summary>
    /// Uses the SDK error text when present, otherwise a fixed message, for example on a cancelled
    /// payment with an empty Error.
    /// </summary>
    private void FacebookPaymentError(IResult result)
    {
        LocalEventDispatcher.DispatchEvent_Error(
            Overlord.CreateError("EN", FB_ERR_PAYMENT,
                !string.IsNullOrEmpty(result.Error) ? result.Error : "Facebok payment error...")
        );
    }

    /// <summary>
    /// Sends the main menu back to the login state before raising the FB_ERR_LOGIN error event.
    /// </summary>
    private void FacebookLoginError(IResult result)
    {
        LocalEventDispatcher.DispatchEvent_MainMenuToLogin();
        LocalEventDispatcher.DispatchEvent_Error(
            Overlord.CreateError("EN", FB_ERR_LOGIN,
                !string.IsNullOrEmpty(result.Error) ? result.Error : "Facebook login error..."));
    }

    /// <summary>
    /// Runs the server login as a coroutine on this MonoBehaviour, so it needs FBLoginCredentials
    /// and Profile to be set already by SetCredentials and ProfileApiCallback.
    /// </summary>
    private void FacebookSYNEVOEdgeRequest()
    {
        Util.Log("Facebook EdgeRequest....");
        
        StartCoroutine(Util.SynevoServerLoginRequest(FBLoginCredentials, Profile, OnFBLoginResponse));
    }

    /// <summary>
    /// Handles the server login reply: "success" logs in with the first user's uid and token and
    /// then applies app-link and ads data; "error" raises its msg; any other status, including a
    /// missing one, raises a generic error. Every status other than "success" also returns the main
    /// menu to login.
    /// </summary>
    private void OnFBLoginResponse(string json)
    {
        Log("On FB Login Response...");
        Util.Log(json);

        // The raw reply is stored in DataValues before parsing.
        DataValues.FB_LOGIN_RESPONSE_JSON = json;

        var jsonResponse = JSON.Parse(DataValues.FB_LOGIN_RESPONSE_JSON);

        string status = jsonResponse["status"];

        if (status == "success")
        {
            JSONArray user = jsonResponse["user"].AsArray;
            int uid = user[0]["uid"].AsInt;
            string token = user[0]["token"];

            Overlord.Instance.Login(uid.ToString(), token.ToString());

            // Clears the flag that FacebookAuthenticate set when this login began.
            Overlord.Instance.LoginFromFacebook = false;
            LocalEventDispatcher.DispatchEvent(EventManager.PAYMENTS, jsonResponse);

            JSONNode FBAppLinkInvite = jsonResponse["FBAppLinkInvite"];

            // A failure here is logged and rethrown, so the ads data below is then not parsed,
            // while failures in ParseAdsData are only logged.
            try
            {
                ParseAppLinkData(FBAppLinkInvite);
            }
            catch (Exception e)
            {
                Util.Log(e.StackTrace);
                throw;
            }

            JSONArray adsData = jsonResponse["adsData"].AsArray;
            try
            {
                ParseAdsData(adsData);
            }
            catch (Exception e)
            {
                Util.LogError(e.StackTrace);
            }
        }
        else if (status == "error")
        {
            string errMsg = jsonResponse["msg"];
            LocalEventDispatcher.DispatchEvent_Error(
                Overlord.CreateError("EN", "CLIENT_LOGIN_ERROR", errMsg)
            );
        }
        else
        {
            LocalEventDispatcher.DispatchEvent_Error(
                Overlord.CreateError("EN", "CLIENT_LOGIN_ERROR", "Unknown error occured...")
                );
        }

        if (status != "success")
        {
            LocalEventDispatcher.DispatchEvent_MainMenuToLogin();
        }
    }

    /// <summary>
    /// Each entry is a two-element array [tag, type]; a known type maps the tag to a TagActions
    /// value in the shared dictionary. For example, ["promo1","reward"] adds promo1 -&gt; REWARD.
    /// Unknown types are ignored, and a tag that is already present keeps its first action.
    /// </summary>
    private void ParseAdsData(JSONArray adsData)
    {
        Util.Log("Ads Data: " + adsData);

        foreach (JSONArray parse in adsData)
        {
            Util.Log("Ads Data tag: " + (string)parse.AsArray[0] + " - " + (string)parse.AsArray[1]);

            switch ((string)parse.AsArray[1])
            {
                case "reward":
                    if (!Overlord.AppLinkTagsActionsDictionary.ContainsKey(parse.AsArray[0]))
                    {
                        Overlord.AppLinkTagsActionsDictionary.Add(parse.AsArray[0], SchemeTag.TagActions.REWARD);
                    }
                    break;
                case "fbinviteinstall":
                    if (!Overlord.AppLinkTagsActionsDictionary.ContainsKey(parse.AsArray[0]))
                    {
                        Overlord.AppLinkTagsActionsDictionary.Add(parse.AsArray[0], SchemeTag.TagActions.FB_INVITE_INSTALL);
                    }
                    break;
                case "fbinvite":
                    if (!Overlord.AppLinkTagsActionsDictionary.ContainsKey(parse.AsArray[0]))
                    {
                        Overlord.AppLinkTagsActionsDictionary.Add(parse.AsArray[0], SchemeTag.TagActions.FB_INVITE);
                    }
                    break;
                case "adsinstall":
                    if (!Overlord.AppLinkTagsActionsDictionary.ContainsKey(parse.AsArray[0]))
                    {
                        Overlord.AppLinkTagsActionsDictionary.Add(parse.AsArray[0], SchemeTag.TagActions.ADS_INSTALL);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void ParseAppLinkData(string appLinkData)
    {
        Util.Log("FB APP LINK: " + appLinkData);
    }

    /// <summary>
    /// Called from SetUp after the SDK is ready. App links are fetched on both branches.
    /// </summary>
    public void FacebookInitialize()
    {
        Log("Facebook Initialized!");

        if (_initOnFacebookLogin)
        {
            _initOnFacebookLogin = false;

            FacebookAuthenticate();
        }
        else
        {
            // Without a pending login, an existing session is resumed with the stored credentials,
            // and no login dialog is shown. Its profile request reports errors like a login's.
            if (isFBLogin)
            {
                SetupCallbacks();
                SetCredentials();
            }
        }

        FacebookGetAppLink();
    }

    /// <summary>
    /// Stops the loading screen and returns the main menu to login.
    /// </summary>
    private void StopLoading()
    {
        Log("StopLoading...");
        Overlord.Instance.LoadingScreen.StopFakeLoading();

        LocalEventDispatcher.DispatchEvent_MainMenuToLogin();
    }

    /// <summary>
    /// Requests both the current app link and deferred app-link data; both results go to
    /// HandleAppLinkResult.
    /// </summary>
    public void FacebookGetAppLink()
    {
        FB.GetAppLink(GetAppLinkCallback);

        FB.Mobile.FetchDeferredAppLinkData(DefferedAppLinkCallback);
    }

    private void DefferedAppLinkCallback(IAppLinkResult result)
    {
        Util.Log("DefferedAppLink Callback...");
        HandleAppLinkResult(result);
    }

    /// <summary>
    /// Logs the outcome and raw dictionary of an app-link result, reads a value from its target
    /// URL, and logs any promo code found in the "extras" entry.
    /// </summary>
    private void HandleAppLinkResult(IAppLinkResult result)
    {
        if (result == null)
        {
            Util.Log("Null Response\n"); return;
        }

        // Some basic app link result mapping.
        if (!String.IsNullOrEmpty(result.Error))
        {
            Log("Error Response:\n" + result.Error);
        }
        else if (result.Cancelled)
        {
            Log("Cancelled Response:\n" + result.RawResult);
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            Log("Success Response:\n" + result.RawResult);
        }
        else
        {
            Log("Empty Response\n");
        }

        Log("Result:\n" + result);

        Log("ResultDictionary:\n");
        var logCount = 0;
        foreach (KeyValuePair<string, object> kvp in result.ResultDictionary)
        {
            Util.Log(logCount++ + " " + kvp.Key + " " + kvp.Value);
        }

        // For each tag in the shared dictionary, the first one found in TargetUrl is used and the
        // loop stops. The value is the text between the end of the last occurrence of the tag and
        // the first '?'. For example, "app/rewardABC?x=1" with tag "reward" gives start 4+6=10 and
        // end 13, so the value is "ABC". With no '?', nothing is read; if '?' comes before the
        // tag, the value is empty.
        if (!string.IsNullOrEmpty(result.TargetUrl))
        {
            foreach (KeyValuePair<string, SchemeTag.TagActions> tags in Overlord.AppLinkTagsActionsDictionary)
            {
                Log("SEARCHING key: " + tags.Key + " - Tag value: " + tags.Value);
                if (result.TargetUrl.Contains(tags.Key))
                {
                    Log("FOUND Tag key: " + tags.Key + " - Tag value: " + tags.Value);
                    int valueStartIndex = result.TargetUrl.LastIndexOf(tags.Key);
                    int valueLastIndex = result.TargetUrl.IndexOf("?");
                    Log("valueStartIndex: " + valueStartIndex + " - valueLastIndex: " + valueLastIndex);
                    if (valueLastIndex != -1)
                    {
                        valueStartIndex += tags.Key.Count();
                        string valueString = string.Empty;
                        for (int i = valueStartIndex; i < valueLastIndex; i++)
                        {
                            valueString += result.TargetUrl[i];
                        }

                        Log("valueString: " + (!string.IsNullOrEmpty(valueString) ? valueString : " is empty"));
                    }
                    break;
                }
            }
        }

        Log("result.Ref: " + (result.Ref != null ? result.Ref : "null"));

        logCount = 0;
        var extrasString = string.Empty;
        // The "extras" entry is a JSON string; deeplink_context inside it is parsed again from its
        // text form before promo_code is read from it.
        if (Utilities.TryGetValue(result.ResultDictionary, "extras", out extrasString))
        {
            JSONNode parsed = JSON.Parse(extrasString);
            Log("extras - target_url: " + parsed["target_url"]);
            if (parsed["extras"] != null)
            {
                JSONNode extras = parsed["extras"];
                if (extras["deeplink_context"] != null)
                {
                    JSONNode deepLinkContext = JSON.Parse(extras["deeplink_context"].ToString());
                    var temp = JSON.Parse(deepLinkContext.ToString());

                    var promoCode = JSON.Parse(temp.ToString());
                    Util.Log("promoCode: " + promoCode);
                    if (promoCode["promo_code"] != null)
                    {
                        Log("promo_code: " + promoCode["promo_code"].ToString());
                    }
                    else
                    {
                        Log("promo_code: null");
                    }
                }
                else
                {
                    Log("deepLinkContext null...");
                }
            }
            else
            {
                Log("extras - deeplink_context: null");
            }
        }
    }

    private void GetAppLinkCallback(IAppLinkResult result)
    {
        Log("GetAppLinkCallback...");
        HandleAppLinkResult(result);
    }

    /// <summary>
    /// Marks the login as coming from Facebook, attaches error handlers and starts the loading UI
    /// before the SDK check, so a deferred login shows loading at once. If the SDK is not ready,
    /// the login is left pending in _initOnFacebookLogin and Init is started.
    /// </summary>
    private void FacebookAuthenticate()
    {
        Log("Facebook Authenticate...");

        Overlord.Instance.LoginFromFacebook = true;
        SetupCallbacks();
        StartLoading();

        if (!FB.IsInitialized)
        {
            _initOnFacebookLogin = true;
            Init();
            return;
        }

        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }

    /// <summary>
    /// StartFakeLoading is passed ChangeUIStateToLoggin as its callback; nothing happens without a
    /// MainMenuGUI instance.
    /// </summary>
    private void StartLoading()
    {
        Log("StartLoading...");
        if (MainMenuGUI.Instance)
        {
            MainMenuGUI.Instance.StartFakeLoading(MainMenuGUI.Instance.ChangeUIStateToLoggin);
        }
    }

    private void FacebookActivateApp()
    {
        Log("Facebook ActivateApp!");
        FB.ActivateApp();
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Success is judged from FB.IsLoggedIn rather than from the result, and any case that is not
    /// logged in is treated as a cancel and goes to the auth error handler.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            Log("Facebook Authenticate callback... " + FB.IsLoggedIn);
            SetCredentials(result);
        }
        else
        {
            Log("User cancelled login");
            CallOnAuthError(result);
        }
    }

    /// <summary>
    /// With a login result, its RawResult is stored as the new credentials; without one, for a
    /// resumed session, the credentials saved earlier in PlayerPrefs are used. The profile request
    /// started here leads on to the server login.
    /// </summary>
    private void SetCredentials(ILoginResult result = null)
    {
        Log("Set Facebook Credentials...");
        if (result != null)
        {
            FBLoginCredentials = result.RawResult;
        }
        Log("FBLoginCredentials.RawResult: " + FBLoginCredentials);
        FBAccessToken = AccessToken.CurrentAccessToken;

        FacebookRequestProfile();
        LogAccessToken();

        RefreshFBAccessToken();
    }

    private void LogAccessToken()
    {
        Log("Date now: " + DateTime.Now);
        Log("AccessToken.CurrentAccessToken: " + AccessToken.CurrentAccessToken);
        Log("AccessToken.CurrentAccessToken.ExpirationTime: " + AccessToken.CurrentAccessToken.ExpirationTime);
        Log("AccessToken.CurrentAccessToken.LastRefresh: " + AccessToken.CurrentAccessToken.LastRefresh);
    }

    private void RefreshFBAccessToken()
    {
    }

    /// <summary>
    /// Replaces the SDK's current token with the refreshed one and logs its new times.
    /// </summary>
    private void RefreshCallback(IAccessTokenRefreshResult result)
    {
        AccessToken.CurrentAccessToken = result.AccessToken;

        LogAccessToken();
    }

    private void CallOnAuthError(IResult result)
    {
        if (OnAuthError != null)
        {
            OnAuthError(result);
        }
    }

    private void CallOnPaymentError(IResult result)
    {
        if (OnPaymentError != null)
        {
            OnPaymentError(result);
        }
    }

    /// <summary>
    /// The reply arrives in ProfileApiCallback.
    /// </summary>
    void FacebookRequestProfile()
    {
        FB.API(meQueryString, HttpMethod.GET, ProfileApiCallback);
    }

    /// <summary>
    /// On success the profile is kept and the server login starts; any Graph error goes to the auth
    /// error handler, as a failed login would.
    /// </summary>
    private void ProfileApiCallback(IGraphResult result)
    {
        if (String.IsNullOrEmpty(result.Error))
        {
            Log("Profile Api Callback...");
            Log(result.RawResult);
            Profile = result;
            FacebookSYNEVOEdgeRequest();
        }
        else
        {
            Log("ProfileApiCallback: Error: " + result.Error);
            CallOnAuthError(result);
        }
    }

    public void FacebookConnect()
    {
        FacebookLogin();
    }

    void Start()
    {

    }

    /// <summary>
    /// new Uri throws if contentURL is null or not a valid absolute URI; an empty photoURL sends no
    /// photo.
    /// </summary>
    public void Share(string contentURL, string contentTitle = "", string contentDescription = "", string photoURL = "")
    {
        Uri adLinkUri = new Uri(contentURL);
        Uri photoLinkUri = !string.IsNullOrEmpty(photoURL) ? new Uri(photoURL) : null;
        FB.ShareLink(adLinkUri, contentTitle, contentDescription, photoLinkUri, ShareCallback);
    }

    public void InviteFriends()
    {
        Log("InviteFriends... ");

        // Opens the SDK's app request dialog with a fixed message and title and no recipient or
        // filter lists; the callback only logs the raw result.
        FB.AppRequest("Come play Synevo Rummy Meld with me!", null, null, null, null, String.Empty, "Invite Friends", FacebookAppRequestCallback);
    }

    private void FacebookAppRequestCallback(IAppRequestResult result)
    {
        Log("FacebookAppRequestCallback " + result.RawResult);
    }

    /// <summary>
    /// Only sends an invite once DataValues.FB_APP_LINK has been set.
    /// </summary>
    public void TestAppInvite()
    {
        if (!string.IsNullOrEmpty(DataValues.FB_APP_LINK))
        {
            AppInvite(DataValues.FB_APP_LINK, "https://www.globalbrigades.org/media_gallery/thumb/320/0/Engineering_2014_Icon_Small.png");
        }
        else
        {
            Log("AppLink not set...");
        }
    }

    /// <summary>
    /// An empty or null preview image is sent as no image.
    /// </summary>
    public void AppInvite(string appLinkURI, string imagePreviewURI = null)
    {
        FB.Mobile.AppInvite(new Uri(appLinkURI), !string.IsNullOrEmpty(imagePreviewURI) ? new Uri(imagePreviewURI) : null, FacebookInviteCallback);
    }

    /// <summary>
    /// Cancelled is checked before Error, so a cancelled invite is reported as cancelled even if it
    /// also has error text.
    /// </summary>
    private void FacebookInviteCallback(IAppInviteResult result)
    {
        if(result.Cancelled)
        {
            Debug.Log("Facebook Wrapper: Invite Error: " + result.Error);
            AndroidMessage.Create("Facebook", "Share Cancelled...");
        }
        else if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Facebook Wrapper: Invite Error: " + result.Error);
            AndroidMessage.Create("Facebook", "Invite Error... " + result.Error);
        }
        else
        {
            Log("Invite success!");
            AndroidMessage.Create("Facebook", "Invite Successful...");
        }
    }

    /// <summary>
    /// Adds a fixed prefix and color to every log line from this component.
    /// </summary>
    private void Log(System.Object @object)
    {
        Util.Log("Facebook Wrapper: " + @object, ColorX.FromHex("#4286f4FF"));
    }

    /// <summary>
    /// Same order as the invite callback: cancel first, then error, then success, each shown in an
    /// Android message.
    /// </summary>
    private void ShareCallback(IShareResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Facebook Wrapper: ShareLink Error: " + result.Error);
            AndroidMessage.Create("Facebook", "Share Cancelled...");
        }
        else if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Facebook Wrapper: ShareLink Error: " + result.Error);
            AndroidMessage.Create("Facebook", "Share Error... " + result.Error);
        }
        else
        {
            Log("ShareLink success!");
            AndroidMessage.Create("Facebook", "Share Successful...");
        }
    }

    public void FacebookLogin()
    {
        Log("FacebookLogin: ");

        FacebookAuthenticate();
    }

    /// <summary>
    /// FB.LogOut is called only when the SDK reports a logged-in user.
    /// </summary>
    public void Logout()
    {
        Log("Logout!  ---    FB.IsLoggedIn:" + FB.IsLoggedIn);

        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }
    }

    public void Purchase(string iapCode)
    {
        FacebookPurchase(iapCode);
    }

    /// <summary>
    /// Requests one unit through the canvas payment dialog with the "purchaseitem" action, using
    /// the given code as the product; the result goes to FacebookPayCallback.
    /// </summary>
    private void FacebookPurchase(string iapCode)
    {
        Util.Log("FacebookPurchase... " + iapCode);
        FB.Canvas.Pay(iapCode, "purchaseitem", 1, null, null, null, null, null, FacebookPayCallback);
    }

    /// <summary>
    /// Both cancel and error go to the payment error handler; only success raises the payments
    /// loading toggle event, with true.
    /// </summary>
    private void FacebookPayCallback(IPayResult result)
    {
        if (result.Cancelled)
        {
            Log("Pay Error: Cancelled");
            CallOnPaymentError(result);
        }
        else if (!String.IsNullOrEmpty(result.Error))
        {
            Log("Pay Error: " + result.Error + " ErrorCode: " + result.ErrorCode);
            CallOnPaymentError(result);
        }
        else
        {
            Log("Pay Successful! \n" + result.RawResult);
            LocalEventDispatcher.DispatchEvent(EventManager.PAYMENTS_LOADING_TOGGLE, true);
        }
    }
}
