using UnityEngine;

/// <summary>
/// Sits on Overlord's object and plays the sound keys of PLAY_ONE_SHOT_SOUND and PLAY_LOOP_SOUND
/// with the clips of AudioData: effects on one source, the soundtrack loop on the other. The
/// volumes are Overlord's MusicToggle and SoundsToggle.
/// </summary>
public class AudioManager : MonoBehaviour {
    private static bool _audioEnabled = true;

    [SerializeField]
    private AudioSource _audioSoundtrackSource;
    [SerializeField]
    private AudioSource _audioEffectsSource;

    private string _soundtrackKey;

    public AudioSource AudioSoundtrackSource {
        get { return _audioSoundtrackSource; }
    }

    public AudioSource AudioEffectsSource {
        get { return _audioEffectsSource; }
    }

    /// <summary>
    /// Called once by Overlord's Init. The saved settings are applied as the settings screen reads
    /// them: sounds on and music off when nothing is saved.
    /// </summary>
    public void Init() {
        if (_audioSoundtrackSource == null) {
            _audioSoundtrackSource = gameObject.AddComponent<AudioSource>();
        }
        if (_audioEffectsSource == null) {
            _audioEffectsSource = gameObject.AddComponent<AudioSource>();
        }
        _audioSoundtrackSource.loop = true;
        _soundtrackKey = Overlord.AudioData.Soundtrack_SoundKey;

        Overlord.SoundsToggle = !PlayerPrefs.HasKey(DataValues.SOUNDS_PPREF_KEY) || PlayerPrefs.GetFloat(DataValues.SOUNDS_PPREF_KEY) >= 1f;
        Overlord.MusicToggle = PlayerPrefs.HasKey(DataValues.MUSIC_PPREF_KEY) && PlayerPrefs.GetFloat(DataValues.MUSIC_PPREF_KEY) >= 1f;

        EventManager.AddEventListener(EventManager.PLAY_ONE_SHOT_SOUND, OnPlayOneShotSound);
        EventManager.AddEventListener(EventManager.PLAY_LOOP_SOUND, OnPlayLoopSound);
    }

    /// <summary>
    /// Turns the soundtrack off and on; Overlord turns it off while a table loads. Effects are
    /// not affected.
    /// </summary>
    public static void EnableAudio(bool enable) {
        _audioEnabled = enable;
        AudioManager audioManager = Overlord.Instance != null ? Overlord.Instance.AudioManager : null;
        if (audioManager == null || audioManager.AudioSoundtrackSource == null) {
            return;
        }
        if (enable) {
            audioManager.PlayLoop(audioManager._soundtrackKey);
        }
        else {
            audioManager.AudioSoundtrackSource.Stop();
        }
    }

    private void OnPlayOneShotSound(object arg0) {
        AudioClipData clipData = Overlord.AudioData.GetAudioClipData(arg0 as string);
        if (clipData == null || clipData.AudioClip == null) {
            Util.Log("AudioManager: no clip for " + arg0);
            return;
        }
        _audioEffectsSource.pitch = 1f + Random.Range(-clipData.ExtraPitchRange, clipData.ExtraPitchRange);
        _audioEffectsSource.PlayOneShot(clipData.AudioClip);
    }

    /// <summary>
    /// A null key restarts the current soundtrack.
    /// </summary>
    private void OnPlayLoopSound(object arg0) {
        PlayLoop(arg0 as string ?? _soundtrackKey);
    }

    /// <summary>
    /// The key is kept even while music is off, so turning music on plays it.
    /// </summary>
    private void PlayLoop(string soundKey) {
        _soundtrackKey = soundKey;
        if (!_audioEnabled || !Overlord.MusicToggle) {
            return;
        }
        AudioClipData clipData = Overlord.AudioData.GetAudioClipData(soundKey);
        if (clipData == null || clipData.AudioClip == null) {
            Util.Log("AudioManager: no clip for " + soundKey);
            return;
        }
        _audioSoundtrackSource.clip = clipData.AudioClip;
        _audioSoundtrackSource.Play();
    }
}
