// Stand-in for DigitalRuby's SoundManager: no sound plays here, so StopAll has nothing to stop.
namespace DigitalRuby.SoundManagerNamespace {
    public static class SoundManager {
        public static void StopAll() { }
    }
}
