// Stand-in for the Unity engine: scenes. A scene is the builder registered with EngineHost.RegisterScene;
// loading destroys the roots not kept, runs the builder, then wakes its objects.
using System;

namespace UnityEngine {
    public class AsyncOperation : YieldInstruction {
        internal string _scene;
        internal float _progress;
        bool _isDone;

        public bool isDone { get { return _isDone; } }
        public float progress { get { return _isDone ? 1f : _progress; } }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal void Finish() {
            _isDone = true;
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        readonly string _name;

        internal Scene(string name) { _name = name; }

        public string name { get { return _name ?? ""; } }
    }

    public static class SceneManager {
        public static Scene GetActiveScene() { return new Scene(EngineHost.ActiveScene); }

        // Outside a frame the switch happens at once; inside one, at the frame's end.
        public static void LoadScene(string sceneName) {
            if (!Known(sceneName)) return;
            EngineHost.LoadScene(sceneName);
        }

        // Progress rises over a few frames up to 0.9; on the next frame the switch happens and isDone is true.
        public static AsyncOperation LoadSceneAsync(string sceneName) {
            if (!Known(sceneName)) return null;
            AsyncOperation op = new AsyncOperation { _scene = sceneName };
            EngineHost.SceneLoads.Add(op);
            return op;
        }

        static bool Known(string sceneName) {
            if (EngineHost.HasScene(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }
    }
}
