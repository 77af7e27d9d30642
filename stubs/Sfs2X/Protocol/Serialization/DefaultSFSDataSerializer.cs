// Stand-in for the SmartFox client's class serializer: turns a SerializableSFSType object into SFSObject data (class full name + public instance fields) and back, finding the class again in RunningAssembly.
using System;
using System.Collections;
using System.Reflection;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;

namespace Sfs2X.Protocol.Serialization {
    /// <summary>
    /// Marks a class whose public fields may travel with PutClass/GetClass.
    /// </summary>
    public interface SerializableSFSType {
    }

    public class DefaultSFSDataSerializer {
        /// <summary>
        /// The assembly that holds the message classes; GetClass looks names up here only.
        /// </summary>
        public static Assembly RunningAssembly { get; set; }

        internal static object ToSFS(object val) {
            if (val == null || val is string || val.GetType().IsPrimitive) {
                return val;
            }
            Array array = val as Array;
            if (array != null && (array.GetType().GetElementType().IsPrimitive || val is string[])) {
                return array.Clone();
            }
            IList list = val as IList;
            if (list != null) {
                SFSArray sfsArray = new SFSArray();
                foreach (object item in list) {
                    sfsArray.Add(ToSFS(item));
                }
                return sfsArray;
            }
            if (val is SerializableSFSType) {
                Type type = val.GetType();
                SFSObject obj = new SFSObject();
                obj.Put(SFSObject.CLASS_KEY, type.FullName);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    obj.Put(field.Name, ToSFS(field.GetValue(val)));
                }
                return obj;
            }
            throw new SFSCodecError("Cannot serialize " + val.GetType().FullName + ": not a SerializableSFSType");
        }

        internal static object FromSFS(object val, Type target) {
            if (val == null) {
                return target.IsValueType ? Activator.CreateInstance(target) : null;
            }
            SFSObject obj = val as SFSObject;
            if (obj != null && obj.ContainsKey(SFSObject.CLASS_KEY)) {
                return ToInstance(obj, target);
            }
            SFSArray sfsArray = val as SFSArray;
            if (sfsArray != null) {
                if (target.IsArray) {
                    Type elementType = target.GetElementType();
                    Array array = Array.CreateInstance(elementType, sfsArray.Size());
                    for (int i = 0; i < array.Length; i++) {
                        array.SetValue(FromSFS(sfsArray.Get(i), elementType), i);
                    }
                    return array;
                }
                if (target.IsAssignableFrom(typeof(ArrayList))) {
                    ArrayList list = new ArrayList();
                    for (int i = 0; i < sfsArray.Size(); i++) {
                        list.Add(FromSFS(sfsArray.Get(i), typeof(object)));
                    }
                    return list;
                }
                throw new SFSCodecError("Cannot read an array into " + target.FullName);
            }
            if (val is Array) {
                return ((Array)val).Clone();
            }
            if (target == typeof(object) || target.IsInstanceOfType(val)) {
                return val;
            }
            return Convert.ChangeType(val, target);
        }

        private static object ToInstance(SFSObject obj, Type target) {
            if (RunningAssembly == null) {
                throw new SFSCodecError("DefaultSFSDataSerializer.RunningAssembly is not set");
            }
            string className = (string)obj.Get(SFSObject.CLASS_KEY);
            Type type = RunningAssembly.GetType(className);
            if (type == null || !target.IsAssignableFrom(type)) {
                throw new SFSCodecError("Class " + className + " not found in " + RunningAssembly.GetName().Name + " as " + target.FullName);
            }
            object instance = Activator.CreateInstance(type, true);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                if (obj.ContainsKey(field.Name)) {
                    field.SetValue(instance, FromSFS(obj.Get(field.Name), field.FieldType));
                }
            }
            return instance;
        }
    }
}
