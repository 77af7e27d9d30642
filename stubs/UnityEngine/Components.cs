// Stand-in for the Unity engine: built-in components Camera, Canvas, CanvasGroup and AudioSource
// (values held; nothing rendered or heard).
namespace UnityEngine {
    public enum RenderMode { WorldSpace = 2 }

    public class Camera : Behaviour {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        // The first live enabled camera, preferring one tagged MainCamera.
        public static Camera main {
            get {
                Camera first = null;
                foreach (Object o in EngineHost.FindLive(typeof(Camera), false)) {
                    Camera c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        public void Render() { }
    }

    public class Canvas : Behaviour {
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour {
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    // Plays nothing: isPlaying holds for the clip's length in unscaled time, or until Stop when looping.
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool _playing;
        float _endTime;

        public bool isPlaying { get { return _playing && (loop || Time.unscaledTime < _endTime); } }

        public void Play() {
            if (clip == null) return;
            _playing = true;
            _endTime = Time.unscaledTime + clip.length;
        }
        public void Stop() { _playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
