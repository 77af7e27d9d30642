using UnityEngine;

/// <summary>
/// Build switches read by Overlord, loaded from Resources under ASSET_NAME.
/// </summary>
public class OverlordData : ScriptableObject {
    public const string ASSET_NAME = "OverlordData";

    [Tooltip("Util.Log also writes to the Unity console")]
    public bool DEBUG_MODE = true;
    [Tooltip("Interstitial ads may be shown")]
    public bool ENABLE_ADS = false;
    [Tooltip("The log buffer is written to a file on pause and quit")]
    public bool WRITE_LOG = false;
}
