// Stand-in for the Unity engine: serialized fields. A scene or prefab arrives with its inspector fields
// filled, so the game's scripts get blank objects in their null serialized fields (Fill); Instantiate
// clones a GameObject tree field by field, pointing references into the tree at the copies (Clone).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine {
    static class Serialization {
        const int MaxChildDepth = 3;
        const int MaxClassDepth = 3;    // nested plain classes made blank by Fill
        const int MaxCopyDepth = 10;    // nested plain classes copied by Clone, as Unity's limit
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();
        static readonly object Skip = new object();

        internal static bool IsStandIn(Type type) { return type.Assembly == typeof(Object).Assembly; }

        // Fields Unity would serialize for the game's own levels of the class chain, and every field of
        // the stand-ins' levels below the engine's own base classes.
        static List<FieldInfo> Fields(Type type) {
            if (_fields.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                    && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType) {
                bool standIn = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(Declared)) {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            _fields[type] = list;
            return list;
        }

        internal static void Fill(Component c, int depth) { FillObject(c, c.gameObject, depth, 0); }

        static void FillObject(object target, GameObject owner, int depth, int classDepth) {
            foreach (FieldInfo f in Fields(target.GetType())) {
                if (IsStandIn(f.DeclaringType) || f.GetValue(target) != null) continue;
                object blank = Blank(f.FieldType, f.Name, owner, depth, classDepth);
                if (blank != null) f.SetValue(target, blank);
            }
        }

        static object Blank(Type type, string name, GameObject owner, int depth, int classDepth) {
            if (type.IsInterface || type.ContainsGenericParameters || type.IsValueType) return null;
            if (type == typeof(string)) return "";
            if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsAbstract) return null;
            // A null GameObject or Component field gets a new child GameObject here, down to three
            // levels; in Unity an unassigned reference field stays null.
            if (type == typeof(GameObject)) return depth < MaxChildDepth ? NewChild(owner, name, depth + 1) : null;
            if (typeof(Component).IsAssignableFrom(type)) {
                if (depth >= MaxChildDepth) return null;
                GameObject child = NewChild(owner, name, depth + 1);
                return typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            // These assets are made blank and named after the field, where Unity would leave an
            // unassigned asset field null.
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip) || type == typeof(TextAsset)) {
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            // Nested plain classes stop at three levels and stay null below that, while Unity
            // fills them down to its depth limit of ten.
            if (typeof(Object).IsAssignableFrom(type) || !IsPlainSerializable(type) || classDepth >= MaxClassDepth) return null;
            object instance = New(type);
            if (instance != null) FillObject(instance, owner, depth, classDepth + 1);
            return instance;
        }

        static bool IsPlainSerializable(Type type) {
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        static object New(Type type) {
            try {
                return Activator.CreateInstance(type, true);
            } catch (MissingMethodException) {
                return RuntimeHelpers.GetUninitializedObject(type);
            } catch (TargetInvocationException e) {
                EngineHost.Report(e, null);
                return null;
            }
        }

        static GameObject NewChild(GameObject owner, string name, int depth) {
            GameObject child = new GameObject(name);
            child._fillDepth = depth;
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        internal static Object Clone(Object original, Transform parent) {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject) {
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                EngineHost.Call(copy, "Awake");
                EngineHost.Call(copy, "OnEnable");
                return copy;
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            EngineHost.Hold();
            try {
                GameObject clone = CloneTree(source, null, map, pairs);
                foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
                clone.name = source.name + "(Clone)";
                Transform t = clone.transform;
                if (parent != null) {
                    t.SetParent(parent, false);
                } else if (source.transform.parent != null) {
                    t.localPosition = source.transform.position;
                    t.localRotation = source.transform.rotation;
                }
                return (Object)map[original];
            } finally {
                EngineHost.EndHold();
            }
        }

        static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go._fillDepth = source._fillDepth;
            go._activeSelf = source._activeSelf;
            go._transform.CopyFrom(source._transform);
            map[source] = go;
            map[source._transform] = go._transform;
            if (parent != null) {
                go._transform._parent = parent._transform;
                parent._transform._children.Add(go._transform);
            }
            foreach (Component c in source._components) {
                if (c is Transform || c._destroyed) continue;
                Component copy;
                try {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                } catch (TargetInvocationException e) {
                    EngineHost.Report(e, go);
                    continue;
                }
                copy._gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuietly(b.enabled);
                go._components.Add(copy);
                EngineHost.QueueWake(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source._transform._children)
                if (!child._destroyed) CloneTree(child._gameObject, go, map, pairs);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int classDepth) {
            foreach (FieldInfo f in Fields(from.GetType())) {
                object v = CopyValue(f.GetValue(from), map, classDepth);
                if (v != Skip) f.SetValue(to, v);
            }
        }

        // Engine objects are pointed at their copies when inside the cloned tree; runtime event
        // listeners and values Unity does not serialize are left as the new instance made them.
        static object CopyValue(object value, Dictionary<object, object> map, int classDepth) {
            // A null plain-class field is copied as null, while Unity's serializer gives every
            // serializable plain-class field a fresh instance after Instantiate; any struct is
            // copied whole, even one without Serializable that Unity would leave at its default.
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is UnityEventBase) return Skip;
            Type type = value.GetType();
            // Arrays and lists nested inside arrays or lists are copied too, which Unity's
            // serializer does not support.
            if (value is Array a) {
                if (a.Rank != 1) return Skip;
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) {
                    object v = CopyValue(a.GetValue(i), map, classDepth);
                    copy.SetValue(v == Skip ? null : v, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) {
                    object v = CopyValue(item, map, classDepth);
                    copy.Add(v == Skip ? null : v);
                }
                return copy;
            }
            if (!IsPlainSerializable(type) || classDepth >= MaxCopyDepth) return Skip;
            object instance = New(type);
            if (instance == null) return Skip;
            CopyFields(value, instance, map, classDepth + 1);
            return instance;
        }
    }
}
