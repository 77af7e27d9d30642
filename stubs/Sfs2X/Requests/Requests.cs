// Stand-in for the SmartFox client's requests: login, logout, extension command and manual disconnection, as handed to SmartFox.Send.
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests {
    public interface IRequest {
    }

    public class LoginRequest : IRequest {
        internal readonly string UserName;
        internal readonly string Password;
        internal readonly string ZoneName;
        internal readonly ISFSObject Params;

        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters) {
            UserName = userName;
            Password = password;
            ZoneName = zoneName;
            Params = parameters;
        }
    }

    public class LogoutRequest : IRequest {
    }

    public class ExtensionRequest : IRequest {
        internal readonly string Command;
        internal readonly ISFSObject Params;

        public ExtensionRequest(string extCmd, ISFSObject parameters) {
            Command = extCmd;
            Params = parameters;
        }
    }

    public class ManualDisconnectionRequest : IRequest {
    }
}
