// Stand-in for the SmartFox client's codec error: thrown when an object cannot be carried by PutClass/GetClass.
using System;

namespace Sfs2X.Exceptions {
    public class SFSCodecError : Exception {
        public SFSCodecError(string message) : base(message) {
        }
    }
}
