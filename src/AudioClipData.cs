/*
 * Serializable record pairing an audio clip with a lookup key and an extra pitch-range value.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipData
{
    public AudioClip AudioClip = null;
    public string SoundKey;
    public float ExtraPitchRange;
}
