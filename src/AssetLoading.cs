using UnityEngine;

/// <summary>
/// Loads the data assets that ship with the build.
/// </summary>
public static class AssetLoading {
    public static T LoadAsset<T>(string assetName) where T : Object {
        T asset = Resources.Load<T>(assetName);
        if (asset == null) {
            // Not Util.LogError: it reads the debug flag from OverlordData, which loads through here.
            Debug.LogError("Asset not found in Resources: " + assetName);
        }
        return asset;
    }
}
