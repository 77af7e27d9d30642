// Stand-in for the Unity engine: built-in components Camera, Canvas, CanvasGroup and AudioSource
// (values held; nothing rendered or heard).
namespace UnityEngine {
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Camera : Behaviour {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float depth;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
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

        // Orthographic mapping: the screen centre is the camera's position, orthographicSize half the height.
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - pixelWidth / 2f) * unit, c.y + (position.y - pixelHeight / 2f) * unit, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / unit + pixelWidth / 2f, (position.y - c.y) / unit + pixelHeight / 2f, position.z - c.z);
        }
    }

    public class Canvas : Behaviour {
        public RenderMode renderMode;
        public int sortingOrder;
        public bool overrideSorting;
        public float scaleFactor = 1f;
        public Camera worldCamera;

        public bool isRootCanvas { get { Transform p = transform.parent; return p == null || p.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas {
            get {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent) {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
    }

    public class CanvasGroup : Behaviour {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    // Plays nothing: isPlaying holds for the clip's length in unscaled time, or until Stop when looping.
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        bool _playing;
        float _endTime;

        public bool isPlaying { get { return _playing && (loop || Time.unscaledTime < _endTime); } }

        public void Play() {
            if (clip == null) return;
            _playing = true;
            _endTime = Time.unscaledTime + clip.length;
        }
        public void Stop() { _playing = false; }
        public void Pause() { _playing = false; }
        public void UnPause() { if (clip != null) _playing = true; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
