// Stand-in for the Unity engine: Application, Screen, SystemInfo, Time, Debug, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, WebGLPlayer = 17 }

    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Always Android here, whatever machine runs the code; Unity reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string version { get { return EngineHost.Version; } }
        public static string identifier { get { return "com.example.game"; } }
        /// <summary>
        /// Always true in this stub; Unity gives false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath {
            get { Directory.CreateDirectory(EngineHost.DataPath); return EngineHost.DataPath; }
        }
        public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }

        /// <summary>
        /// Only sets EngineHost.QuitRequested and nothing stops, whereas Unity shuts the player
        /// down.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
        /// <summary>
        /// Only logs the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type) {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Screen {
        /// <summary>
        /// Screen size is fixed at 1920 by 1080 here, unlike Unity, which reports the real display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo {
        public static string deviceModel { get { return "Stand-in Phone"; } }
        public static string operatingSystem { get { return "Android OS 10 / API-29"; } }
        public static int systemMemorySize { get { return 4096; } }
    }

    // Simulated from EngineHost.FrameStep: each frame advances by one step.
    public static class Time {
        static float _timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }

        internal static void Advance(float step) {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * _timeScale;
            time += deltaTime;
            unscaledTime += step;
        }

        internal static void Reset() {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            _timeScale = 1f;
        }
    }

    public static class Debug {
        /// <summary>
        /// Always false in this stub; Unity gives true in the editor.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        /// <summary>
        /// The context object is ignored here; Unity links the logged message to that object in the
        /// editor.
        /// </summary>
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception, Object context) {
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
        }

        static void Write(LogType type, object message, string stackTrace = "") {
            string text = message == null ? "Null" : message.ToString();
            if (EngineHost.LogToConsole) Console.WriteLine("[" + type + "] " + text);
            Application.RaiseLog(text, stackTrace, type);
        }
    }

    // Kept in a file under Application.persistentDataPath, loaded on first use, written by Save.
    public static class PlayerPrefs {
        static Dictionary<string, object> _prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Prefs {
            get {
                if (_prefs != null) return _prefs;
                _prefs = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return _prefs;
                foreach (string line in File.ReadAllLines(FilePath)) {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Uri.UnescapeDataString(parts[1]);
                    string value = Uri.UnescapeDataString(parts[2]);
                    if (parts[0] == "i") _prefs[key] = int.Parse(value);
                    else if (parts[0] == "f") _prefs[key] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    else _prefs[key] = value;
                }
                return _prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteAll() { Prefs.Clear(); }

        public static void Save() {
            if (_prefs == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> p in _prefs) {
                string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string value = p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString();
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(p.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        internal static void Unload() { _prefs = null; }
    }

    public static class Resources {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // Registered assets first, then files <path>.* under EngineHost.ResourceFolders as TextAsset.
        public static Object Load(string path, Type systemTypeInstance) {
            if (EngineHost.Assets.TryGetValue(path, out Object asset) && asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            // Any type that TextAsset cannot be assigned to gives null unless registered, since
            // files are read only as text assets; Unity loads any asset type from Resources
            // folders.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string folder in EngineHost.ResourceFolders) {
                string dir = Path.GetDirectoryName(Path.Combine(folder, path));
                if (!Directory.Exists(dir)) continue;
                foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }
}
