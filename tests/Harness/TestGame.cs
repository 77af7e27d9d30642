using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using com.renredex.goxlib.messages.rummyboard;
using Sfs2X;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    /// <summary>
    /// Starts the program as the start does, and drives it: frames, taps, server messages pushed
    /// through the game-server stand-in, the requests it recorded.
    /// </summary>
    static class TestGame {
        static string _dataPath;

        /// <summary>
        /// A new launch with an empty data folder (a first launch), at the login screen; version
        /// stands for an app version other than the one the backend names.
        /// </summary>
        public static void Start(string version = null) {
            // The last test's data folder is no longer needed.
            if (_dataPath != null && Directory.Exists(_dataPath)) {
                Directory.Delete(_dataPath, true);
            }
            _dataPath = Path.Combine(Path.GetTempPath(), "rummyboard-test-" + Guid.NewGuid().ToString("N"));
            Relaunch(version);
        }

        /// <summary>A later launch: a new process on the same data folder.</summary>
        public static void Relaunch(string version = null) {
            EngineHost.Reset();
            GameServer.Reset();
            StaticState.Restore();
            EngineHost.LogToConsole = false;
            GameSetup.Configure(Root(), _dataPath);
            if (version != null) {
                EngineHost.Version = version;
            }
            GameSetup.Launch();
            RunUntil(() => MainMenuGUI.Instance != null && MainMenuGUI.Instance.CurrentUiState == MainMenuGUI.UIState.LOGIN);
            // The backend's reply and the screens' slide-in take a moment, as on a phone.
            Frames(30);
        }

        /// <summary>
        /// On the running launch, signs in from the debug panel as the session's user; the session
        /// (Messages.Session by default) and the lobby display arrive; returns once the lobby
        /// sequence has ended.
        /// </summary>
        public static void EnterLobby(CMessageSessionStart session = null) {
            session = session ?? Messages.Session();
            MainMenuGUI.Instance.Login("" + session.profile_public.uid, "1");
            ShowLobby(session);
        }

        /// <summary>Once a login was sent: the session and the lobby display arrive, the lobby sequence ends.</summary>
        public static void ShowLobby(CMessageSessionStart session) {
            RunUntil(() => Sent("LOGIN").Length > 0);
            Push("MSG_SESSION", session);
            Push("MSG_LOBBY_DISPLAY_MOBILE", Messages.Lobby(5, 25, 100, 0, 7, 3));
            RunUntil(() => MainMenuGUI.IsInit);
            Frames(20);
        }

        /// <summary>
        /// Alice (uid 1001) signs in with the session (Messages.Session by default), reaches the
        /// lobby, then joins the table of the message (Messages.Join by default); returns once the
        /// game scene is set up.
        /// </summary>
        public static void EnterTable(CMessageGameJoin join = null, CMessageSessionStart session = null) {
            Start();
            EnterLobby(session);
            Push("MSG_GAME_JOIN", join ?? Messages.Join());
            RunUntil(() => Overlord.IsGameScene() && Overlord.SceneLoaded);
            Frames(20);
        }

        /// <summary>At the table, the hand starts: Alice is dealt the cards; turn is the first player.</summary>
        public static void Deal(int turn, int trump, params int[] cards) {
            Push(CMessageIngameStart.COMMAND_NAME, new CMessageIngameStart {
                refuser = 1, pot = 200, stake = 100, turn = turn, trump = trump, cards = new ArrayList(cards),
                money_updates = new ArrayList(), profile_updates = new ArrayList() });
        }

        /// <summary>The codes on Alice's board rows, sorted.</summary>
        public static int[] Board() {
            return GameGUI.Instance.BoardManager.BoardRows.SelectMany(r => r.PieceList).Select(p => p.PieceCode).OrderBy(c => c).ToArray();
        }

        /// <summary>The lobby's menu button of this kind.</summary>
        public static ButtonScript MenuButton(ButtonScript.ButtonCallbacks type) {
            return UnityEngine.Object.FindObjectsOfType<ButtonScript>().First(b => b.ButtonType == type);
        }

        /// <summary>The checkout's root, found from this file's place in it.</summary>
        static string Root([CallerFilePath] string harnessFile = "") {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(harnessFile), "..", ".."));
        }

        public static void Frames(int count) {
            EngineHost.Frames(count);
        }

        /// <summary>Runs frames until the condition holds; fails the test after the limit.</summary>
        public static void RunUntil(Func<bool> condition, int maxFrames = 600) {
            Assert.True(EngineHost.RunUntil(condition, maxFrames), "condition not reached; errors: " + ErrorText());
        }

        /// <summary>Pushes a server message and runs frames until the game has handled it.</summary>
        public static void Push(string command, object message) {
            GameServer.Push(command, message);
            Frames(2);
            RunUntil(() => Overlord.SfsEventsQueue.IsEmpty);
            Frames(1);
        }

        public static void Tap(Component target) {
            Tap(target.gameObject);
        }

        public static void Tap(GameObject target) {
            EngineHost.Tap(target);
            Frames(1);
        }

        /// <summary>The requests sent under this command, in order.</summary>
        public static ServerRequest[] Sent(string command) {
            return GameServer.Requests.Where(r => r.Command == command).ToArray();
        }

        public static ServerRequest LastSent(string command) {
            var sent = Sent(command);
            Assert.True(sent.Length > 0, "no " + command + " was sent");
            return sent[sent.Length - 1];
        }

        /// <summary>The scripts ran without an exception.</summary>
        public static void AssertNoErrors() {
            Assert.True(EngineHost.Errors.Count == 0, ErrorText());
        }

        static string ErrorText() {
            return string.Join("\n", EngineHost.Errors.Select(e => e.ToString()));
        }
    }
}
