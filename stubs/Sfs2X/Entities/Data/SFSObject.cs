// Stand-in for the SmartFox client's SFSObject: a keyed bag of typed values (the messages' wire form), with PutClass/GetClass carrying whole message objects.
using System;
using System.Collections.Generic;
using System.Text;
using Sfs2X.Protocol.Serialization;

namespace Sfs2X.Entities.Data {
    public interface ISFSObject {
        bool ContainsKey(string key);

        bool GetBool(string key);
        int GetInt(string key);
        long GetLong(string key);
        string GetUtfString(string key);
        int[] GetIntArray(string key);
        string[] GetUtfStringArray(string key);
        ISFSObject GetSFSObject(string key);
        ISFSArray GetSFSArray(string key);
        object GetClass(string key);
    }

    public class SFSObject : ISFSObject {
        // Values are null, bool, int, long, string (and the other primitives a message field may
        // have), primitive arrays, ISFSObject or ISFSArray. A carried class is an SFSObject whose
        // CLASS_KEY holds the class's full name.
        internal const string CLASS_KEY = "$C";

        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public bool ContainsKey(string key) {
            return _data.ContainsKey(key);
        }

        public string[] GetKeys() {
            string[] keys = new string[_data.Count];
            _data.Keys.CopyTo(keys, 0);
            return keys;
        }

        internal object Get(string key) {
            object val;
            return _data.TryGetValue(key, out val) ? val : null;
        }

        internal void Put(string key, object val) {
            if (key == null) {
                throw new ArgumentNullException("key");
            }
            _data[key] = val;
        }

        // A missing key or a null value reads as false / 0 / null, as the Unpack methods expect.
        public bool GetBool(string key) {
            object val = Get(key);
            return val != null && Convert.ToBoolean(val);
        }

        public int GetInt(string key) {
            object val = Get(key);
            return val == null ? 0 : Convert.ToInt32(val);
        }

        public long GetLong(string key) {
            object val = Get(key);
            return val == null ? 0L : Convert.ToInt64(val);
        }

        public string GetUtfString(string key) {
            return (string)Get(key);
        }

        public int[] GetIntArray(string key) {
            return (int[])Get(key);
        }

        public string[] GetUtfStringArray(string key) {
            return (string[])Get(key);
        }

        public ISFSObject GetSFSObject(string key) {
            return (ISFSObject)Get(key);
        }

        public ISFSArray GetSFSArray(string key) {
            return (ISFSArray)Get(key);
        }

        /// <summary>
        /// A fresh instance of the carried class, found by name in
        /// DefaultSFSDataSerializer.RunningAssembly, with its public fields filled.
        /// </summary>
        public object GetClass(string key) {
            return DefaultSFSDataSerializer.FromSFS(Get(key), typeof(object));
        }

        public void PutBool(string key, bool val) { Put(key, val); }
        public void PutInt(string key, int val) { Put(key, val); }
        public void PutLong(string key, long val) { Put(key, val); }
        public void PutUtfString(string key, string val) { Put(key, val); }
        public void PutIntArray(string key, int[] val) { Put(key, val); }
        public void PutUtfStringArray(string key, string[] val) { Put(key, val); }
        public void PutSFSObject(string key, ISFSObject val) { Put(key, val); }
        public void PutSFSArray(string key, ISFSArray val) { Put(key, val); }

        /// <summary>
        /// Stores the object as its class's full name and its public instance fields (a snapshot:
        /// later changes to the object are not seen).
        /// </summary>
        public void PutClass(string key, object val) {
            Put(key, DefaultSFSDataSerializer.ToSFS(val));
        }

        public string GetDump() {
            StringBuilder sb = new StringBuilder();
            Dump(sb, this);
            return sb.ToString();
        }

        public override string ToString() {
            return GetDump();
        }

        internal static void Dump(StringBuilder sb, object val) {
            if (val == null) {
                sb.Append("null");
            }
            else if (val is string) {
                sb.Append('"').Append((string)val).Append('"');
            }
            else if (val is bool) {
                sb.Append((bool)val ? "true" : "false");
            }
            else if (val is SFSObject) {
                SFSObject obj = (SFSObject)val;
                object className = obj.Get(CLASS_KEY);
                if (className != null) {
                    sb.Append(className);
                }
                sb.Append('{');
                bool first = true;
                foreach (KeyValuePair<string, object> pair in obj._data) {
                    if (pair.Key == CLASS_KEY) {
                        continue;
                    }
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    sb.Append(pair.Key).Append(": ");
                    Dump(sb, pair.Value);
                }
                sb.Append('}');
            }
            else if (val is SFSArray || val is Array) {
                sb.Append('[');
                bool first = true;
                foreach (object item in (System.Collections.IEnumerable)val) {
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    Dump(sb, item);
                }
                sb.Append(']');
            }
            else {
                sb.Append(Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
