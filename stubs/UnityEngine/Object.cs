// Stand-in for the Unity engine: Object, the base of every engine object (null rule, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        static int _nextId;
        int _id = ++_nextId;
        string _name = "";
        internal bool _destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public override int GetHashCode() { return _id; }

        public override bool Equals(object other) {
            Object obj = other as Object;
            if (obj == null && other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, obj);
        }

        // Unity's rule: a destroyed object compares equal to null.
        static bool CompareBaseObjects(Object lhs, Object rhs) {
            bool lhsNull = (object)lhs == null;
            bool rhsNull = (object)rhs == null;
            if (lhsNull && rhsNull) return true;
            if (rhsNull) return lhs._destroyed;
            if (lhsNull) return rhs._destroyed;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object ShallowCopy() {
            Object copy = (Object)MemberwiseClone();
            copy._id = ++_nextId;
            copy._destroyed = false;
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineHost.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        /// <summary>
        /// Marks the root of the hierarchy kept even when the target is a child, with no message;
        /// Unity logs a warning for an object that is not a root and does not keep it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject._kept = true;
        }

        public static Object Instantiate(Object original) { return Serialization.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Serialization.Clone(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) {
            foreach (Object o in EngineHost.FindLive(type, true)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object {
            List<T> list = new List<T>();
            foreach (Object o in EngineHost.FindLive(typeof(T), false)) list.Add((T)o);
            return list.ToArray();
        }
    }

    // Inspector and editor attributes: markers only, except SerializeField, RequireComponent and
    // DisallowMultipleComponent, which the stand-in reads.
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    /// <summary>
    /// Here a height must be given; Unity's SpaceAttribute also has a parameterless constructor.
    /// </summary>
    public sealed class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public readonly string menuItem; public ContextMenu(string itemName) { menuItem = itemName; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute {
        public readonly string componentMenu;
        public AddComponentMenu(string menuName) { componentMenu = menuName; }
    }
}
