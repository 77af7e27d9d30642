// Stand-in for the SmartFox client's logging: log levels and the event that carries a log message to log listeners.
using System.Collections;
using Sfs2X.Core;

namespace Sfs2X.Logging {
    public enum LogLevel {
        DEBUG = 100,
        INFO = 200,
        WARN = 300,
        ERROR = 400
    }

    public class LoggerEvent : BaseEvent {
        private readonly LogLevel _level;

        public LoggerEvent(LogLevel level, string message) : base(level.ToString(), new Hashtable { { "message", message } }) {
            _level = level;
        }

        public LogLevel Level {
            get { return _level; }
        }
    }
}
