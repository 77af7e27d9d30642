// Stand-in for the SmartFox client (the SmartFox class): connects only to the game-server stand-in on this machine (see GameServer), sends it requests, and hands events to listeners, queued while ThreadSafeMode is on until ProcessEvents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X {
    public class SmartFox {
        private static readonly string[] LocalHosts = { "127.0.0.1", "localhost", "::1" };
        // ProcessEvents calls (frames) between lag pings: 4 seconds at the engine's default 0.05 s step.
        private const int LagPingInterval = 80;

        private readonly Dictionary<string, EventListenerDelegate> _listeners = new Dictionary<string, EventListenerDelegate>();
        private readonly Dictionary<LogLevel, EventListenerDelegate> _logListeners = new Dictionary<LogLevel, EventListenerDelegate>();
        private readonly Queue<BaseEvent> _events = new Queue<BaseEvent>();
        private bool _lagMonitor;
        private int _callsSincePing;
        private long _pingSentAt;

        public bool ThreadSafeMode { get; set; }

        public string Version {
            get { return "1.0 (stand-in)"; }
        }

        public ConfigData Config { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Only this machine is accepted; any other host gets CONNECTION with success false and
        /// an error text, and is never contacted.
        /// </summary>
        public void Connect(ConfigData cfg) {
            if (IsConnected) {
                Log(LogLevel.WARN, "Already connected to " + Config.Host);
                return;
            }
            Config = cfg;
            Log(LogLevel.INFO, "Connecting to " + cfg.Host + ":" + cfg.Port);
            if (cfg.Host == null || Array.IndexOf(LocalHosts, cfg.Host.ToLowerInvariant()) < 0) {
                string error = "Connection to " + cfg.Host + " refused: the game server runs on this machine only (127.0.0.1, localhost, ::1)";
                Log(LogLevel.ERROR, error);
                Dispatch(new SFSEvent(SFSEvent.CONNECTION, new Hashtable { { "success", false }, { "error", error } }));
                return;
            }
            IsConnected = true;
            GameServer.Attach(this);
            Log(LogLevel.INFO, "Connection success");
            Dispatch(new SFSEvent(SFSEvent.CONNECTION, new Hashtable { { "success", true } }));
        }

        public void Disconnect() {
            if (IsConnected) {
                Close("manual");
            }
        }

        public void Send(IRequest request) {
            if (!IsConnected) {
                Log(LogLevel.WARN, "Not connected: " + request.GetType().Name + " dropped");
                return;
            }
            GameServer.Receive(this, request);
        }

        /// <summary>
        /// Hands out the events queued so far (events raised meanwhile wait for the next call) and
        /// runs the lag monitor's ping.
        /// </summary>
        public void ProcessEvents() {
            int count;
            lock (_events) {
                count = _events.Count;
            }
            while (count-- > 0) {
                BaseEvent evt;
                lock (_events) {
                    if (_events.Count == 0) {
                        break;
                    }
                    evt = _events.Dequeue();
                }
                Deliver(evt);
            }
            if (_lagMonitor && IsConnected && ++_callsSincePing >= LagPingInterval) {
                _callsSincePing = 0;
                _pingSentAt = Stopwatch.GetTimestamp();
                Dispatch(new SFSEvent(SFSEvent.PING_PONG, null));
            }
        }

        public void AddEventListener(string eventType, EventListenerDelegate listener) {
            EventListenerDelegate current;
            _listeners.TryGetValue(eventType, out current);
            _listeners[eventType] = current + listener;
        }

        public void RemoveEventListener(string eventType, EventListenerDelegate listener) {
            EventListenerDelegate current;
            if (_listeners.TryGetValue(eventType, out current)) {
                _listeners[eventType] = current - listener;
            }
        }

        public void AddLogListener(LogLevel level, EventListenerDelegate listener) {
            EventListenerDelegate current;
            _logListeners.TryGetValue(level, out current);
            _logListeners[level] = current + listener;
        }

        public void RemoveLogListener(LogLevel level, EventListenerDelegate listener) {
            EventListenerDelegate current;
            if (_logListeners.TryGetValue(level, out current)) {
                _logListeners[level] = current - listener;
            }
        }

        /// <summary>
        /// While on and connected, a PING_PONG event with Params["lagValue"] (ms from ping to
        /// pong being handed out) arrives every LagPingInterval calls of ProcessEvents.
        /// </summary>
        public void EnableLagMonitor(bool enabled) {
            _lagMonitor = enabled;
            _callsSincePing = 0;
        }

        internal void Dispatch(BaseEvent evt) {
            if (ThreadSafeMode) {
                lock (_events) {
                    _events.Enqueue(evt);
                }
            }
            else {
                Deliver(evt);
            }
        }

        internal void Close(string reason) {
            IsConnected = false;
            GameServer.Detach(this);
            Log(LogLevel.INFO, "Connection closed: " + reason);
            Dispatch(new SFSEvent(SFSEvent.CONNECTION_LOST, new Hashtable { { "reason", reason } }));
        }

        // GameServer.Reset: the connection is gone without any event, and nothing queued is handed out.
        internal void Forget() {
            IsConnected = false;
            lock (_events) {
                _events.Clear();
            }
        }

        private void Log(LogLevel level, string message) {
            Dispatch(new LoggerEvent(level, message));
        }

        private void Deliver(BaseEvent evt) {
            EventListenerDelegate listener;
            LoggerEvent logEvent = evt as LoggerEvent;
            if (logEvent != null) {
                _logListeners.TryGetValue(logEvent.Level, out listener);
            }
            else {
                _listeners.TryGetValue(evt.Type, out listener);
            }
            if (evt.Type == SFSEvent.PING_PONG) {
                evt.Params["lagValue"] = (int)((Stopwatch.GetTimestamp() - _pingSentAt) * 1000 / Stopwatch.Frequency);
            }
            if (listener != null) {
                listener(evt);
            }
        }
    }
}
