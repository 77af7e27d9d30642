// Stand-in for SimpleJSON: JSON text read into nodes through System.Text.Json (JsonNode).
// A missing key, an index out of range or a JSON null gives a node that == null, whose Value is ""
// and whose As* readers give 0, false or an empty array.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON {
    public static class JSON {
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        // Invalid text throws a JsonException.
        public static JSONNode Parse(string text) {
            return JSONNode.Wrap(JsonNode.Parse(text, null, Options));
        }
    }

    public class JSONNode : IEnumerable<JSONNode> {
        readonly JsonNode _node;

        internal JSONNode(JsonNode node) {
            _node = node;
        }

        internal static JSONNode Wrap(JsonNode node) {
            return node is JsonArray array ? new JSONArray(array) : new JSONNode(node);
        }

        JsonValueKind Kind {
            get { return _node == null ? JsonValueKind.Null : _node.GetValueKind(); }
        }

        public JSONNode this[string key] {
            get {
                JsonNode child = null;
                if (_node is JsonObject obj && key != null) {
                    obj.TryGetPropertyValue(key, out child);
                }
                return Wrap(child);
            }
        }

        public JSONNode this[int index] {
            get {
                JsonArray array = _node as JsonArray;
                return Wrap(array != null && index >= 0 && index < array.Count ? array[index] : null);
            }
        }

        public int Count {
            get {
                if (_node is JsonArray array) return array.Count;
                if (_node is JsonObject obj) return obj.Count;
                return 0;
            }
        }

        // The text of a string, the digits of a number, true/false, "" for null; an object or array gives its JSON text.
        public string Value {
            get {
                switch (Kind) {
                    case JsonValueKind.Null: return "";
                    case JsonValueKind.String: return _node.GetValue<string>();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    default: return _node.ToJsonString();
                }
            }
        }

        public double AsDouble {
            get {
                switch (Kind) {
                    case JsonValueKind.Number: return _node.GetValue<double>();
                    case JsonValueKind.String:
                        double d;
                        return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
                    case JsonValueKind.True: return 1;
                    default: return 0;
                }
            }
        }

        public float AsFloat {
            get { return (float)AsDouble; }
        }

        public int AsInt {
            get { return (int)AsDouble; }
        }

        public bool AsBool {
            get {
                switch (Kind) {
                    case JsonValueKind.True: return true;
                    case JsonValueKind.Number: return AsDouble != 0;
                    case JsonValueKind.String:
                        string s = Value;
                        bool b;
                        if (bool.TryParse(s, out b)) return b;
                        double d;
                        return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d != 0 : s.Length > 0;
                    default: return false;
                }
            }
        }

        // Anything but an array gives an empty array.
        public JSONArray AsArray {
            get { return this as JSONArray ?? new JSONArray(new JsonArray()); }
        }

        // The items of an array, the values of an object.
        public IEnumerator<JSONNode> GetEnumerator() {
            if (_node is JsonArray array) {
                foreach (JsonNode child in array) yield return Wrap(child);
            } else if (_node is JsonObject obj) {
                foreach (KeyValuePair<string, JsonNode> pair in obj) yield return Wrap(pair.Value);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        // The JSON text; "" for a missing node.
        public override string ToString() {
            return _node == null ? "" : _node.ToJsonString();
        }

        public static implicit operator string(JSONNode node) {
            return ReferenceEquals(node, null) ? null : node.Value;
        }

        public static implicit operator JSONNode(string s) {
            return new JSONNode(s == null ? null : JsonValue.Create(s));
        }

        static bool IsNull(JSONNode node) {
            return ReferenceEquals(node, null) || node._node == null;
        }

        // null matches a missing node, a string matches the Value, a node matches an equal JSON value.
        public static bool operator ==(JSONNode a, object b) {
            if (b == null) return IsNull(a);
            if (IsNull(a)) return b is JSONNode n && IsNull(n);
            if (b is JSONNode other) return !IsNull(other) && JsonNode.DeepEquals(a._node, other._node);
            return b is string s && a.Value == s;
        }

        public static bool operator !=(JSONNode a, object b) {
            return !(a == b);
        }

        public override bool Equals(object obj) {
            return this == obj;
        }

        public override int GetHashCode() {
            return Value.GetHashCode();
        }
    }

    public class JSONArray : JSONNode {
        internal JSONArray(JsonArray array) : base(array) {
        }
    }
}
