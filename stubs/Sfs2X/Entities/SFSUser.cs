// Stand-in for the SmartFox client's user entity: the logged-in user that a LOGIN event carries in Params["user"].
namespace Sfs2X.Entities {
    public class SFSUser {
        private readonly string _name;

        public SFSUser(string name) {
            _name = name;
        }

        public override string ToString() {
            return "[User: " + _name + "]";
        }
    }
}
