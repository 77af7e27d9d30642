// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton: the live instance, or a new kept GameObject holding one.
using UnityEngine;

namespace SA.Common.Pattern {
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
        private static T _instance;

        public static T Instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null) {
                        GameObject holder = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(holder);
                        _instance = holder.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
