using System;

/// <summary>
/// Starts Util's image requests on Overlord. Either way the sprite ends up in
/// Overlord.AssetDictionary under the cache key, where the callbacks read it; a key already there
/// completes at once.
/// </summary>
public static class AssetLoader {
    /// <summary>
    /// Tries the copy saved on this device first; on a miss Util downloads the URL and saves it.
    /// </summary>
    public static void RequestLocalFile(string externalURL, string cacheKey, Action onError = null, Action onComplete = null) {
        if (Util.AssetDictionaryContainsCachedKey(cacheKey)) {
            if (onComplete != null) {
                onComplete();
            }
            return;
        }
        Util.GlobalStartCoroutine(Util.RequestLocalFile(UnityEngine.Random.Range(1, 999), externalURL, cacheKey, onError, onComplete));
    }

    /// <summary>
    /// logNo tags the request's log lines.
    /// </summary>
    public static void RequestExternalFile(int logNo, string url, string cacheKey, Action onError = null, Action onComplete = null, bool saveOnDisk = false) {
        if (Util.AssetDictionaryContainsCachedKey(cacheKey)) {
            if (onComplete != null) {
                onComplete();
            }
            return;
        }
        Util.GlobalStartCoroutine(Util.SendURLRequest(logNo, url, cacheKey, onError, onComplete, saveOnDisk));
    }
}
