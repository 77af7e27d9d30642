using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Start {
    /// <summary>
    /// Starts the game as the Unity player would: sets it up, loads the first scene and runs frames
    /// in real time until the app quits or the process is stopped (Ctrl+C).
    /// </summary>
    public static class Program {
        public static void Main() {
            GameSetup.Configure(GameSetup.FindRoot(), Path.Combine(Path.GetTempPath(), "rummyboard"));
            GameSetup.Launch();
            bool stop = false;
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop = true; };
            while (!stop && !EngineHost.QuitRequested) {
                EngineHost.Frame();
                Thread.Sleep((int)(EngineHost.FrameStep * 1000));
            }
            EngineHost.Quit();
        }
    }
}
