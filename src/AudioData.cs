/*
 * Maps sound keys to clip data for the audio player. The public key fields name the keys that
 * scripts request, and the AudioClips list holds the clips. DataLoaded turns that list into a
 * lookup that GetAudioClipData reads, building it first if DataLoaded has not run yet.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sound keys the scripts play and the clips behind them, loaded from Resources under
/// ASSET_NAME. AudioManager plays the clip whose SoundKey matches the requested key.
/// </summary>
public class AudioData : ScriptableObject {
    public const string ASSET_NAME = "AudioData";

    public List<AudioClipData> AudioClips = new List<AudioClipData>();

    /// <summary>
    /// These defaults hold only until the serialized asset supplies its own values. A key plays
    /// only if some entry's SoundKey matches it exactly, case included, since the dictionary uses
    /// the default string comparer.
    /// </summary>
    public string Soundtrack_SoundKey = "SOUNDTRACK";
    public string Tap_SoundKey = "TAP";
    public string BonusStartSoundKey = "BONUS_START";
    public string BonusEndSoundKey = "BONUS_END";
    public string BuyItemStartSoundKey = "BUY_ITEM_START";
    public string BuyItemEndSoundKey = "BUY_ITEM_END";
    public string LevelUp_SoundKey = "LEVEL_UP";
    public string MatchWon_SoundKey = "MATCH_WON";

    /// <summary>
    /// The screen keys share two values, so every screen plays the same in and out clip unless the
    /// asset gives it its own key.
    /// </summary>
    public string ChatScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string ChatScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string ConfirmExitScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string ConfirmExitScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string ConfirmSwitchScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string ConfirmSwitchScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string GuestScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string GuestScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string ItemsShopScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string ItemsShopScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string ProfileScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string ProfileScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string ReportScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string ReportScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string RoomsScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string RoomsScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string SettingsScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string SettingsScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string SynevoShopScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string SynevoShopScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string TutorialScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string TutorialScreen_AnimateOut_SoundKey = "SCREEN_OUT";
    public string WinnerScreen_AnimateIn_SoundKey = "SCREEN_IN";
    public string WinnerScreen_AnimateOut_SoundKey = "SCREEN_OUT";

    /// <summary>
    /// Null until DataLoaded runs. It is built once, so entries added to AudioClips afterwards are
    /// not found until DataLoaded runs again.
    /// </summary>
    private Dictionary<string, AudioClipData> _clipsByKey;

    /// <summary>
    /// Indexes the clips by key; with two clips under one key, the first is kept.
    /// </summary>
    public void DataLoaded() {
        _clipsByKey = new Dictionary<string, AudioClipData>();
        for (int i = 0; i < AudioClips.Count; i++) {
            // Null entries and null keys are skipped, since a null key would make Add throw. With
            // two entries keyed TAP, only the earlier one is kept.
            if (AudioClips[i] != null && AudioClips[i].SoundKey != null && !_clipsByKey.ContainsKey(AudioClips[i].SoundKey)) {
                _clipsByKey.Add(AudioClips[i].SoundKey, AudioClips[i]);
            }
        }
        Util.Log(ASSET_NAME + " loaded: " + _clipsByKey.Count + " sounds");
    }

    /// <summary>
    /// Null when no clip has the key.
    /// </summary>
    public AudioClipData GetAudioClipData(string soundKey) {
        if (_clipsByKey == null) {
            DataLoaded();
        }
        AudioClipData clipData = null;
        // Dictionary lookups throw on a null key, so a null request returns null instead.
        if (soundKey != null) {
            _clipsByKey.TryGetValue(soundKey, out clipData);
        }
        return clipData;
    }
}
