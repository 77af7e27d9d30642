// Stand-in for the SmartFox client's events: BaseEvent (a type name and its parameters), SFSEvent's event names and the listener delegate.
using System.Collections;
using System.Text;
using Sfs2X.Entities.Data;

namespace Sfs2X.Core {
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent {
        private readonly string _type;
        private readonly Hashtable _params;

        public BaseEvent(string type, Hashtable args) {
            _type = type;
            _params = args ?? new Hashtable();
        }

        public string Type {
            get { return _type; }
        }

        /// <summary>
        /// A missing parameter reads as null.
        /// </summary>
        public Hashtable Params {
            get { return _params; }
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder(_type).Append(" {");
            bool first = true;
            foreach (DictionaryEntry entry in _params) {
                sb.Append(first ? " " : ", ").Append(entry.Key).Append(": ");
                SFSObject.Dump(sb, entry.Value);
                first = false;
            }
            return sb.Append(" }").ToString();
        }
    }

    /// <summary>
    /// Only these event names exist here, unlike the SmartFox client, which also has room and user
    /// events.
    /// </summary>
    public class SFSEvent : BaseEvent {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string CONNECTION_RETRY = "connectionRetry";
        public const string CONNECTION_RESUME = "connectionResume";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string LOGOUT = "logout";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string PING_PONG = "pingPong";

        public SFSEvent(string type, Hashtable args) : base(type, args) {
        }
    }
}
