using System;
using System.IO;
using System.Linq;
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

        /// <summary>A new launch with an empty data folder (a first launch), at the login screen.</summary>
        public static void Start() {
            _dataPath = Path.Combine(Path.GetTempPath(), "rummyboard-test-" + Guid.NewGuid().ToString("N"));
            Relaunch();
        }

        /// <summary>A later launch: a new process on the same data folder.</summary>
        public static void Relaunch() {
            EngineHost.Reset();
            StaticState.Restore();
            GameServer.Reset();
            EngineHost.LogToConsole = false;
            GameSetup.Configure(GameSetup.FindRoot(), _dataPath);
            GameSetup.Launch();
            RunUntil(() => MainMenuGUI.Instance != null && MainMenuGUI.Instance.CurrentUiState == MainMenuGUI.UIState.LOGIN);
            // The backend's reply and the screens' slide-in take a moment, as on a phone.
            Frames(30);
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
