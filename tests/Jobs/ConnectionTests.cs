/*
 * Drives the app through the TestGame harness to check start-up, the debug, guest and Facebook
 * logins, losing or ending the connection, server errors, shutdown and ping. TestGame starts or
 * relaunches the app, taps UI objects, pushes server messages and runs frames until a condition
 * holds. The tests then inspect the requests it recorded (Sent, LastSent), the web posts kept by
 * EngineHost, and the main menu and lock screen state. The private helpers share no state of their
 * own. They read the live singletons on each call, so they keep working across a relaunch, and
 * every test ends with AssertNoErrors.
 */
using System;
using System.Collections;
using System.Linq;
using com.renredex.goxlib.messages;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model;
using com.renredex.goxlib.model.rummyboard;
using Facebook.Unity;
using I2.Loc;
using Sfs2X;
using Sfs2X.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
    /// <summary>
    /// App start, the three logins (debug panel, guest, Facebook), losing and ending the connection,
    /// server errors, shutdown and ping.
    /// </summary>
    public class ConnectionTests {
        /// <summary>
        /// Lock screen text expected after a dropped connection, a server logout, a retry that
        /// never resumes, a request made with no client, and a guest turning to Facebook (where the
        /// lock must stay hidden).
        /// </summary>
        const string LostNotice = "Connection to the server was lost.";

        /// <summary>
        /// Reads MainMenuGUI.Instance on every access instead of caching it, so after
        /// TestGame.Relaunch or a scene change it yields the current menu; at the table it can be
        /// null, which the shutdown test checks for.
        /// </summary>
        static MainMenuGUI Gui { get { return MainMenuGUI.Instance; } }

        /// <summary>
        /// Goes through Overlord on each access for the same reason as Gui: a relaunch replaces the
        /// lock screen object.
        /// </summary>
        static LockScreenUI Lock { get { return Overlord.Instance.LockScreen; } }

        /// <summary>The debug panel's parts: "LoginButton", "Servers/Connect_Dev", ...</summary>
        static GameObject Panel(string path) {
            // Transform.Find returns null for a path that is not there, so a misspelled path fails
            // here with a NullReferenceException rather than an assertion.
            return Gui.transform.Find(path).gameObject;
        }

        /// <summary>
        /// Takes the latest recorded LOGIN, fails unless it was sent for the given user name, and
        /// casts its payload to the login data; a payload of another type throws
        /// InvalidCastException instead of failing an assertion.
        /// </summary>
        static QLoginInDataS LastLogin(string user) {
            var login = TestGame.LastSent("LOGIN");
            Assert.Equal(user, login.UserName);
            return (QLoginInDataS)login.Data;
        }

        /// <summary>The session and lobby display of a guest, after the guest login went out.</summary>
        static void GuestLobby() {
            // Only meaningful after the guest login was sent: pushes the session start and the
            // lobby display, then runs frames until the menu reaches LOBBY, after which callers
            // can check that the local user is a guest.
            TestGame.Push(CMessageSessionStart.COMMAND_NAME, Messages.Session(-5));
            TestGame.Push("MSG_LOBBY_DISPLAY_MOBILE", Messages.Lobby(5, 25, 100, 0, 7, 3));
            TestGame.RunUntil(() => Gui.CurrentUiState == MainMenuGUI.UIState.LOBBY);
        }

        static void Error(string behavior, string type) {
            // Every test passes one of the behaviour codes "EN", "UN" or "EF"; the theory further
            // down shows how each one changes the lock screen.
            TestGame.Push(QMessageError.COMMAND_NAME, new QMessageError { behavior = behavior, type = type });
        }

        static void AssertAtLoginWithNotice(string notice) {
            // Checks the state, visibility and exact text together, because a notice can be
            // visible while the menu has not yet returned to LOGIN.
            Assert.Equal(MainMenuGUI.UIState.LOGIN, Gui.CurrentUiState);
            Assert.True(Lock.Visible);
            Assert.Equal(notice, Lock.MessageDisplay.text);
        }

        [Fact]
        public void ALaterLaunchRestoresTheSavedSettingsAndTheFacebookSession() {
            // The first launch logs in through Facebook so that a session exists; the relaunch
            // must then send a LOGIN by itself, with no tap, for the wait at the end to succeed.
            TestGame.Start();
            TestGame.Tap(Gui.LoginScreen.FacebookLoginButton);
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);
            // The language and music preferences are written only after the first login and
            // flushed with Save, so the relaunch can read them only from PlayerPrefs.
            PlayerPrefs.SetString(DataValues.LANGUAGE_PPREF_KEY, "DE");
            PlayerPrefs.SetFloat(DataValues.MUSIC_PPREF_KEY, DataValues.MAX_VOLUME_ALLOWED);
            PlayerPrefs.Save();

            TestGame.Relaunch();
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);

            Assert.Equal("127.0.0.1", AdvancedConnector.CurrentHost);
            Assert.Equal("DE", LocalizationManager.CurrentLanguageCode);
            var music = Overlord.Instance.AudioManager.AudioSoundtrackSource;
            Assert.True(music.isPlaying);
            Assert.Equal(Overlord.AudioData.Soundtrack_SoundKey, music.clip.name);
            // Scheme "UT" marks the user login, as in the Facebook test; uid 1001 is the user the
            // Facebook flow signs in.
            Assert.Equal("UT", LastLogin("1001").scheme);
            Assert.False(Lock.Visible);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AnAppVersionOtherThanTheBackendsLocksTheAppWithE013() {
            // The version string passed here differs from the backend's, which has to leave the
            // app locked before any login.
            TestGame.Start("0.9");

            Assert.True(Lock.Visible);
            Assert.Equal("A new version of the game is available. Please update it.", Lock.MessageDisplay.text);
            // Escape must not close this lock: after two frames it is still visible, and only the
            // close button requests the quit.
            EngineHost.PressKey(KeyCode.Escape);
            TestGame.Frames(2);
            Assert.True(Lock.Visible);
            TestGame.Tap(Lock.CloseButton);
            Assert.True(EngineHost.QuitRequested);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void TheDebugPanelLogsInWithThePresetIdOnTheChosenServer() {
            TestGame.Start();
            // Choosing the dev server fills in the preset id 70 and hides the live credentials;
            // the preset button below then overwrites the id with 41.
            TestGame.Tap(Panel("Servers/Connect_Dev"));
            Assert.Equal("70", Gui.IdInputField.text);
            Assert.False(Gui.LiveCredentials.activeSelf);
            TestGame.Tap(Gui.Login_test_41);
            Assert.Equal("41", Gui.IdInputField.text);
            // The text is set directly instead of typed; the LOGIN must carry it as the password,
            // together with the game zone.
            Gui.TokenInputField.text = "typed-token";

            TestGame.Tap(Panel("LoginButton"));
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);

            var data = LastLogin("41");
            var login = TestGame.LastSent("LOGIN");
            Assert.Equal(("typed-token", DataValues.GAME_ZONE), (login.Password, login.Zone));
            Assert.Equal(("UT", "4"), (data.scheme, data.access));
            // The connector's client has to point at the host and port of the server chosen above.
            Assert.Equal(("127.0.0.1", 81), (AdvancedConnector.Instance.Sfs.Config.Host, AdvancedConnector.Instance.Sfs.Config.Port));
            Assert.True(Overlord.Instance.LoadingScreen.Panel.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Theory]
        [InlineData(false, "2")]
        [InlineData(true, "4")]
        public void AGuestLogsInWithSchemeGTAndTheConnectorsAccess(bool tablet, string access) {
            TestGame.Start();
            // Set after Start but before the tap, because the LOGIN sent by the tap has to carry
            // the access that matches this flag ("4" with it set, "2" without).
            AdvancedConnector.Instance.UseAccessTablet = tablet;

            TestGame.Tap(Gui.LoginScreen.GuestLoginButton);
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);

            var data = LastLogin("-1");
            Assert.Equal(("GT", access), (data.scheme, data.access));
            // The menu waits in LOADING until the session and the lobby display arrive.
            Assert.Equal(MainMenuGUI.UIState.LOADING, Gui.CurrentUiState);
            GuestLobby();
            Assert.True(LocalUserData.IsGuest);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void FacebookLoginSignsInWithTheBackendsUidAndHandsOnThePayments() {
            TestGame.Start();

            TestGame.Tap(Gui.LoginScreen.FacebookLoginButton);
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);

            // Single fails if the Facebook login form was posted zero times or more than once; the
            // form must say "mobile" and embed the Facebook user id and the current access token.
            var form = EngineHost.WebPosts.Single(p => p.Key == DataValues.FB_MOBILE_USER_LOGIN_URL).Value;
            Assert.Equal("mobile", form["platform"]);
            Assert.Contains("\"id\":\"" + FB.StandInUserId + "\"", form["fbObj"]);
            Assert.Contains(AccessToken.CurrentAccessToken.TokenString, form["tokenObj"]);
            Assert.Equal("UT", LastLogin("1001").scheme);
            // The LOGIN takes the uid returned by the backend as user name and a session string as
            // password, not the Facebook token.
            Assert.Equal("standin-session-1001", TestGame.LastSent("LOGIN").Password);
            // The payment lists are filled from the login response in order, and the selected
            // amounts must match element for element.
            Assert.Equal(new[] { 100, 500 }, Overlord.SynevoPaymentsInfoArray.Select(p => p.Ammount));
            Assert.Equal(new[] { 10000, 60000 }, Overlord.ChipsPaymentsInfoArray.Select(p => p.Ammount));
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AGuestTurnsToFacebookFromTheLobbyAndTheNextLaunchKeepsIt() {
            TestGame.Start();
            TestGame.Tap(Gui.LoginScreen.GuestLoginButton);
            // Waits for exactly one LOGIN so the count of two later shows that the Facebook
            // connect sent a second login.
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length == 1);
            GuestLobby();

            TestGame.Tap(TestGame.MenuButton(ButtonScript.ButtonCallbacks.FACEBOOK_CONNECT));
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length == 2);

            // Switching from guest to Facebook has to log the guest out exactly once before the
            // user login.
            Assert.Single(TestGame.Sent("LOGOUT"));
            Assert.Equal("UT", LastLogin("1001").scheme);
            Assert.False(Lock.Visible);
            TestGame.Relaunch();
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length > 0);
            // LastLogin also checks the user name, so this line alone shows the relaunch signed in
            // as the Facebook user and not as a guest.
            LastLogin("1001");
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ALostConnectionReturnsToTheLoginScreenWithTheNotice() {
            TestGame.Start();
            TestGame.EnterLobby();

            GameServer.DropConnection();
            // Two frames are enough for the disconnect to reset the menu and clear the local user
            // data.
            TestGame.Frames(2);

            AssertAtLoginWithNotice(LostNotice);
            Assert.False(LocalUserData.IsNotNull);
            TestGame.Tap(Lock.CloseButton);
            // Thirty frames give the screen change time to finish before the active flags are
            // read.
            TestGame.Frames(30);
            Assert.True(Gui.LoginScreen.gameObject.activeSelf);
            Assert.False(Gui.LobbyScreen.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AServerLogoutReturnsToTheLoginScreenWithTheNotice() {
            TestGame.Start();
            TestGame.EnterLobby();

            // A logout started by the server ends the same way as a dropped connection, with the
            // same notice.
            GameServer.Logout();
            TestGame.Frames(2);

            AssertAtLoginWithNotice(LostNotice);
            Assert.False(LocalUserData.IsNotNull);
            TestGame.AssertNoErrors();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ARetryKeepsTheSessionOnlyWhenTheConnectionResumesWithinFiveSeconds(bool resume) {
            TestGame.Start();
            TestGame.EnterLobby();
            // The client is captured before the retry so its IsConnected can still be read after
            // the connector has dropped its reference.
            SmartFox client = AdvancedConnector.Instance.Sfs;

            GameServer.Retry();
            // Sixty frames pass before any resume, and sixty more after it; only the resumed case
            // may keep the client and stay in the lobby.
            TestGame.Frames(60);
            if (resume) {
                GameServer.Resume();
            }
            TestGame.Frames(60);

            Assert.Equal(resume, AdvancedConnector.Instance.Sfs != null);
            Assert.Equal(resume, client.IsConnected);
            if (resume) {
                Assert.Equal(MainMenuGUI.UIState.LOBBY, Gui.CurrentUiState);
                Assert.False(Lock.Visible);
            } else {
                AssertAtLoginWithNotice(LostNotice);
            }
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ARequestWithoutAClientLogsOutWithTheNotice() {
            TestGame.Start();
            TestGame.EnterLobby();
            // Switching servers on the debug panel drops the client.
            TestGame.Tap(Panel("Servers/Connect_SynevoBox"));

            TestGame.Tap(TestGame.MenuButton(ButtonScript.ButtonCallbacks.QUICK_PLAY));

            // The quick join must not be recorded at all; with no client the request turns into a
            // logout with the lost-connection notice.
            Assert.Empty(TestGame.Sent(CReqdataQuickJoin.COMMAND_NAME));
            AssertAtLoginWithNotice(LostNotice);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void LogoutFromSettingsReturnsToTheLoginScreenAndALoginWorksAgain() {
            TestGame.Start();
            TestGame.EnterLobby();
            TestGame.Tap(TestGame.MenuButton(ButtonScript.ButtonCallbacks.SETTINGS));
            TestGame.Frames(30);

            TestGame.Tap(Gui.LobbyScreen.SettingsScreen.LogoutButton);
            TestGame.Frames(30);

            Assert.Equal(MainMenuGUI.UIState.LOGIN, Gui.CurrentUiState);
            Assert.True(Gui.LoginScreen.gameObject.activeSelf);
            Assert.False(Gui.LobbyScreen.gameObject.activeSelf);
            // A logout the user asked for shows no lock screen notice, unlike a lost connection.
            Assert.False(Lock.Visible);
            Assert.False(LocalUserData.IsNotNull);
            Assert.False(AdvancedConnector.Instance.IsConnected);
            TestGame.Tap(Gui.LoginScreen.GuestLoginButton);
            // Sent still holds the login made by EnterLobby, so the new guest login brings the
            // count to two.
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length == 2);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AJoinErrorShowsOnTheLockScreenAndFreesThePendingJoin() {
            const string code = "E011";
            TestGame.Start();
            TestGame.EnterLobby();
            // The quick play puts the menu in LOADING, waiting for the join the error below
            // interrupts.
            TestGame.Tap(TestGame.MenuButton(ButtonScript.ButtonCallbacks.QUICK_PLAY));
            Assert.Equal(MainMenuGUI.UIState.LOADING, Gui.CurrentUiState);

            Error("EN", code);

            Assert.True(Lock.Visible);
            // The lock shows the raw error code as its text.
            Assert.Equal(code, Lock.MessageDisplay.text);
            Assert.Equal(MainMenuGUI.UIState.LOBBY, Gui.CurrentUiState);
            TestGame.Tap(Lock.CloseButton);
            TestGame.Frames(30);
            TestGame.Tap(TestGame.MenuButton(ButtonScript.ButtonCallbacks.QUICK_PLAY));
            // The first join counts as one, so two means the error released the pending join and a
            // new quick play went out.
            Assert.Equal(2, TestGame.Sent(CReqdataQuickJoin.COMMAND_NAME).Length);
            TestGame.AssertNoErrors();
        }

        [Theory]
        [InlineData("EN", true, false)]
        [InlineData("UN", false, false)]
        [InlineData("EF", true, true)]
        public void TheErrorsBehaviourDecidesWhetherTheLockScreenShowsAndWhatItsButtonDoes(string behavior, bool shown, bool fatal) {
            TestGame.Start();
            TestGame.EnterLobby();
            // The first error sets the lock text to E003, so a behaviour that shows nothing leaves
            // that text in place, which tells it apart from E009.
            Error("EN", "E003");

            Error(behavior, "E009");

            Assert.Equal(shown, Lock.Visible);
            Assert.Equal(shown ? "E009" : "E003", Lock.MessageDisplay.text);
            TestGame.Tap(Lock.CloseButton);
            // Only "EF" keeps the lock up after the close tap and requests the quit; "EN" closes
            // it, and "UN" never showed it.
            Assert.Equal(fatal, Lock.Visible);
            Assert.Equal(fatal, EngineHost.QuitRequested);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void NotEnoughMoneyOpensTheShopSectionOfTheSelectedItemsCurrency() {
            TestGame.Start();
            TestGame.EnterLobby();
            TestGame.Tap(TestGame.MenuButton(ButtonScript.ButtonCallbacks.ITEMS));
            TestGame.Frames(30);
            // Single fails if no item with ID 1 exists among the shop items, or if more than one
            // does.
            TestGame.Tap(Gui.LobbyScreen.ItemsShopScreen.GetComponentsInChildren<ShopItem>().Single(i => i.ID == 1));

            Error("EN", "E006");
            TestGame.Frames(30);

            // The error has to switch the shop to the chips section, the currency the selected
            // item asks for.
            Assert.Equal(SynevoShopScreenUI.SynevoShopSection.CHIPS, SynevoShopScreenUI.CurrentSynevoShopSection);
            Assert.True(Gui.LobbyScreen.SynevoShopScreen.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Theory]
        [InlineData("EG00", true)]
        [InlineData("E003", false)]
        public void ATurnErrorTakesBackTheClientsDiscard(string code, bool undone) {
            TestGame.EnterTable();
            // Deals the local player five pieces, including 36, which the tap below discards.
            TestGame.Push(CMessageIngameStart.COMMAND_NAME, new CMessageIngameStart { pot = 200, stake = 100, turn = 1, trump = 60,
                cards = new ArrayList { 1, 2, 3, 10, 36 }, money_updates = new ArrayList(), profile_updates = new ArrayList() });
            var board = GameGUI.Instance.BoardManager;
            TestGame.Tap(board.BoardRows.SelectMany(r => r.PieceList).First(p => p.PieceCode == 36));
            // A single discard request shows the tap was taken as a discard.
            Assert.Single(TestGame.Sent(CReqdataIngameDiscard.COMMAND_NAME));

            Error("EN", code);

            // Only "EG00" puts piece 36 back and returns to DISCARD; "E003" leaves the discard in
            // place and the state IDLE.
            Assert.Equal(undone, board.BoardRows.SelectMany(r => r.PieceList).Any(p => p.PieceCode == 36));
            Assert.Equal(undone ? InGameStateHandler.InGameState.DISCARD : InGameStateHandler.InGameState.IDLE, GameGUI.Instance.CurrentInGameState);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AServerShutdownLogsOutWithTheNoticeAtTheTableOrInTheLobbyAndTheNextLoginWorks() {
            TestGame.EnterTable();

            TestGame.Push(QMessageShutdown.COMMAND_NAME, new QMessageShutdown());
            // At the table the menu singleton may not exist yet, so the null check keeps the wait
            // from throwing until the lobby scene has loaded.
            TestGame.RunUntil(() => Gui != null && Gui.CurrentUiState == MainMenuGUI.UIState.LOGIN);

            Assert.Single(TestGame.Sent("LOGOUT"));
            AssertAtLoginWithNotice("The server is shutting down. Please try again later.");
            TestGame.Tap(Lock.CloseButton);
            TestGame.Frames(30);
            TestGame.Tap(Panel("LoginButton"));
            // The session and lobby display are pushed right after the debug login, standing in
            // for the server's answer.
            TestGame.Push(CMessageSessionStart.COMMAND_NAME, Messages.Session());
            TestGame.Push("MSG_LOBBY_DISPLAY_MOBILE", Messages.Lobby(5, 25, 100, 0, 7, 3));
            TestGame.Frames(30);
            Assert.Equal(MainMenuGUI.UIState.LOBBY, Gui.CurrentUiState);
            Assert.True(Gui.LobbyScreen.gameObject.activeSelf);
            // The login after the shutdown must not have sent another LOGOUT.
            Assert.Single(TestGame.Sent("LOGOUT"));
            Assert.False(Lock.Visible);

            // In the lobby both the menu and the Overlord listen; the shutdown still runs once.
            TestGame.Push(QMessageShutdown.COMMAND_NAME, new QMessageShutdown());
            // No frames run between the push and these assertions, so the logout and the notice
            // are expected as soon as the message is pushed.
            Assert.Equal(2, TestGame.Sent("LOGOUT").Length);
            AssertAtLoginWithNotice("The server is shutting down. Please try again later.");
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void APingIsAnsweredWhileTheAppHasFocus() {
            TestGame.Start();
            TestGame.EnterLobby();

            // Tag 8 arrives while the app is paused and must go unanswered, so tags 7 and 9 give
            // exactly two ping replies.
            TestGame.Push(QMessagePing.COMMAND_NAME, new QMessagePing { tag = 7 });
            EngineHost.Pause(true);
            TestGame.Push(QMessagePing.COMMAND_NAME, new QMessagePing { tag = 8 });
            EngineHost.Pause(false);
            TestGame.Push(QMessagePing.COMMAND_NAME, new QMessagePing { tag = 9 });

            Assert.Equal(2, TestGame.Sent(CReqdataPing.COMMAND_NAME).Length);
            Assert.IsType<CReqdataPing>(TestGame.LastSent(CReqdataPing.COMMAND_NAME).Data);

            // The signal bar follows the lag monitor's next pong.
            var bar = MainMenuGUI.Instance.GetComponentInChildren<ServerSignalStrength>().transform.Find("SignalStrengthImage").GetComponent<Image>();
            // Zeroing the bar first means the final check can only pass if the next pong updated
            // it.
            bar.fillAmount = 0f;
            int lag = -1;
            // The handler records the lag value from the pong event's parameters; -1 marks that no
            // pong has come yet.
            Action<BaseEvent> pong = e => lag = (int)e.Params["lagValue"];
            AdvancedConnector.OnSFSPingPong += pong;
            // The try and finally remove the handler even when the wait fails, so it is not left
            // on the static event afterwards.
            try {
                TestGame.RunUntil(() => lag >= 0);
            } finally {
                AdvancedConnector.OnSFSPingPong -= pong;
            }
            // Expected fill is (1000 - lag) / 1000; for example a lag of 250 ms gives 0.75.
            Assert.Equal((1000f - lag) / 1000f, bar.fillAmount);
            TestGame.AssertNoErrors();
        }
    }
}
