// Stand-in for SRF: instantiating a prefab, and getting or adding a component.
using UnityEngine;

public static class SRInstantiate {
    public static GameObject Instantiate(GameObject prefab) {
        return Object.Instantiate(prefab);
    }
}

namespace SRF {
    public static class SRFGameObjectExtensions {
        public static T GetComponentOrAdd<T>(this GameObject obj) where T : Component {
            T component = obj.GetComponent<T>();
            if (component == null) component = obj.AddComponent<T>();
            return component;
        }
    }
}
