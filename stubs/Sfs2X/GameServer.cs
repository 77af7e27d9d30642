// Stand-in for the game server (SmartFoxServer with the game's extension), inside the client stand-in: accepts the client on this machine, any login, logout and manual disconnection, records every request, and sends a server message or logs the client out only when Push or Logout asks.
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X {
    public static class GameServer {
        public static readonly List<ServerRequest> Requests = new List<ServerRequest>();

        private static SmartFox _client;

        /// <summary>
        /// Server message to the connected client: EXTENSION_RESPONSE with Params["cmd"] and
        /// Params["params"], an SFSObject holding the message under "data" (PutClass), so the
        /// client's GetClass("data") makes a fresh copy.
        /// </summary>
        public static void Push(string command, object message) {
            SFSObject parameters = new SFSObject();
            parameters.PutClass("data", message);
            Client().Dispatch(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, new Hashtable { { "cmd", command }, { "params", parameters } }));
        }

        /// <summary>The server logs the connected client's user out: the client gets LOGOUT.</summary>
        public static void Logout() {
            Client().Dispatch(new SFSEvent(SFSEvent.LOGOUT, null));
        }

        public static void DropConnection() {
            Client().Close("unknown");
        }

        public static void Retry() {
            Client().Dispatch(new SFSEvent(SFSEvent.CONNECTION_RETRY, null));
        }

        public static void Resume() {
            Client().Dispatch(new SFSEvent(SFSEvent.CONNECTION_RESUME, null));
        }

        public static void Reset() {
            lock (Requests) {
                Requests.Clear();
            }
            if (_client != null) {
                _client.Forget();
                _client = null;
            }
        }

        internal static void Attach(SmartFox client) {
            _client = client;
        }

        internal static void Detach(SmartFox client) {
            if (_client == client) {
                _client = null;
            }
        }

        internal static void Receive(SmartFox client, IRequest request) {
            ServerRequest record = new ServerRequest();
            LoginRequest login = request as LoginRequest;
            ExtensionRequest extension = request as ExtensionRequest;
            if (login != null) {
                record.Command = "LOGIN";
                record.UserName = login.UserName;
                record.Password = login.Password;
                record.Zone = login.ZoneName;
                record.Params = login.Params;
            }
            else if (extension != null) {
                record.Command = extension.Command;
                record.Params = extension.Params;
            }
            else if (request is LogoutRequest) {
                record.Command = "LOGOUT";
            }
            else if (request is ManualDisconnectionRequest) {
                record.Command = "DISCONNECT";
            }
            else {
                throw new NotSupportedException(request.GetType().Name);
            }
            if (record.Params != null) {
                if (record.Params.ContainsKey("token")) {
                    record.Token = record.Params.GetInt("token");
                }
                if (record.Params.ContainsKey("data")) {
                    record.Data = record.Params.GetClass("data");
                }
            }
            lock (Requests) {
                Requests.Add(record);
            }

            if (login != null) {
                client.Dispatch(new SFSEvent(SFSEvent.LOGIN, new Hashtable { { "user", new SFSUser(login.UserName) } }));
            }
            else if (request is LogoutRequest) {
                client.Dispatch(new SFSEvent(SFSEvent.LOGOUT, null));
            }
            else if (request is ManualDisconnectionRequest) {
                client.Close("manual");
            }
        }

        private static SmartFox Client() {
            if (_client == null) {
                throw new InvalidOperationException("No client is connected to the game server");
            }
            return _client;
        }
    }

    public class ServerRequest {
        public string Command;
        public string UserName;
        public string Password;
        public string Zone;
        public int? Token;
        public ISFSObject Params;
        public object Data;
    }
}
