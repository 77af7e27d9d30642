// Stand-in for the SmartFox client's connection settings.
namespace Sfs2X.Util {
    public class ConfigData {
        public string Host { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 9933;
        public string Zone { get; set; }
    }
}
