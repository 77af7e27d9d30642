// Stand-in for DigitalRuby's SoundManager: no sound plays here, so StopAll only counts its calls.
namespace DigitalRuby.SoundManagerNamespace {
    public static class SoundManager {
        public static int StopAllCalls { get; private set; }

        public static void StopAll() {
            StopAllCalls++;
        }
    }
}
