// Stand-in for the Facebook SDK for Unity: sign-in with a stand-in user, the Graph "/me" profile, and empty answers for share, requests, app links and invites; canvas pay is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity {
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>
    /// Only GET exists in this stub, whereas the SDK's HttpMethod also has POST and DELETE.
    /// </summary>
    public enum HttpMethod { GET }

    public static class FB {
        public const string StandInUserId = "1000000000000001";

        // The stand-in user's Graph profile.
        static readonly Dictionary<string, object> _profile = new Dictionary<string, object> {
            { "id", StandInUserId },
            { "name", "Alex Player" },
            { "first_name", "Alex" },
            { "last_name", "Player" },
            { "email", "alex.player@mail.example" },
            { "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> {
                { "height", 50 }, { "width", 50 }, { "is_silhouette", true },
                { "url", "https://graph.facebook.example/" + StandInUserId + "/picture" } } } } }
        };

        // Every call made, "Name: argument", in order.
        public static readonly List<string> Calls = new List<string>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        // The session is kept beside the app's data, as the device keeps it between launches.
        static string SessionFile { get { return Path.Combine(Application.persistentDataPath, "facebook_session"); } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null) {
            Calls.Add("Init");
            IsInitialized = true;
            AccessToken.CurrentAccessToken = null;
            if (File.Exists(SessionFile)) {
                string[] saved = File.ReadAllLines(SessionFile);
                AccessToken.CurrentAccessToken = new AccessToken(saved[0], StandInUserId, DateTime.Parse(saved[1]),
                    saved[2].Split(','), DateTime.Now);
            }
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() {
            CheckInit();
            Calls.Add("ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) {
            CheckInit();
            List<string> granted = permissions != null ? permissions.ToList() : new List<string> { "public_profile" };
            Calls.Add("LogInWithReadPermissions: " + string.Join(",", granted));
            // The login dialog answers at the end of the next frame, not during the call.
            Action dialog = null;
            dialog = () => {
                EngineHost.OnFrame -= dialog;
                var token = new AccessToken("standin-" + Guid.NewGuid().ToString("N"), StandInUserId, DateTime.Now.AddDays(60), granted, DateTime.Now);
                AccessToken.CurrentAccessToken = token;
                File.WriteAllLines(SessionFile, new[] { token.TokenString, token.ExpirationTime.ToString("o"), string.Join(",", granted) });

                var answer = new Dictionary<string, object> {
                    { "access_token", token.TokenString },
                    { "user_id", token.UserId },
                    { "expiration_timestamp", new DateTimeOffset(token.ExpirationTime).ToUnixTimeSeconds().ToString() },
                    { "granted_permissions", granted },
                    { "declined_permissions", new List<string>() }
                };
                Answer(callback, new Result { RawResult = JsonSerializer.Serialize(answer), ResultDictionary = answer, AccessToken = token });
            };
            EngineHost.OnFrame += dialog;
        }

        public static void LogOut() {
            CheckInit();
            Calls.Add("LogOut");
            AccessToken.CurrentAccessToken = null;
            if (File.Exists(SessionFile)) File.Delete(SessionFile);
        }

        // Answers "/me" (or "me") with the requested fields of the stand-in user's profile.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null) {
            // In this stub the callback runs during the call, whereas the SDK calls back once its
            // Graph request returns. Paths other than me, which the Graph API serves, get an error
            // here.
            CheckInit();
            Calls.Add("API: " + query);
            string path = query.Split('?')[0].Trim('/');
            if (!IsLoggedIn) {
                Answer(callback, new Result { Error = "An active access token must be used to query information about the current user." });
                return;
            }
            if (path != "me") {
                Answer(callback, new Result { Error = "Unsupported get request: " + query });
                return;
            }
            string[] fields = { "id", "name" };
            foreach (string param in query.Contains("?") ? query.Substring(query.IndexOf('?') + 1).Split('&') : new string[0]) {
                if (param.StartsWith("fields=")) fields = Uri.UnescapeDataString(param.Substring(7)).Split(',');
            }
            var answer = new Dictionary<string, object>();
            foreach (string field in fields) {
                if (_profile.TryGetValue(field.Trim(), out object value)) answer[field.Trim()] = value;
            }
            Answer(callback, new Result { RawResult = JsonSerializer.Serialize(answer), ResultDictionary = answer });
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null) {
            CheckInit();
            Calls.Add("ShareLink: " + contentURL);
            // Answers at once with an empty result, whereas the SDK answers after its share dialog
            // closes.
            Answer(callback, new Result());
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null) {
            CheckInit();
            Calls.Add("AppRequest: " + message);
            Answer(callback, new Result());
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) {
            CheckInit();
            Calls.Add("GetAppLink");
            Answer(callback, new Result());
        }

        public static class Mobile {
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null) {
                CheckInit();
                Calls.Add("FetchDeferredAppLinkData");
                Answer(callback, new Result());
            }

            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null) {
                CheckInit();
                Calls.Add("AppInvite: " + appLinkUrl);
                Answer(callback, new Result());
            }
        }

        public static class Canvas {
            // A phone build has no canvas: every payment is refused.
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null) {
                CheckInit();
                Calls.Add("Pay: " + product);
                Answer(callback, new Result { Error = "Canvas payments are not available on this platform.", ErrorCode = 1 });
            }
        }

        static void CheckInit() {
            // This stub throws InvalidOperationException, whereas the SDK throws a
            // NullReferenceException with this message.
            if (!IsInitialized) throw new InvalidOperationException("Facebook object is not yet loaded.  Did you call FB.Init() ?");
        }

        static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult {
            if (callback != null) callback(result);
        }
    }
}
