/*
 * Caches downloaded textures on the device: it checks and maps file names to local paths, stores
 * textures and clears old or all files, and reports a count to a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PirateKings.Managers.Caching
{
    public interface IFileCacheManager
    {
        bool CanCacheLocally { get; }
        int CachingPeriodInSeconds { get; }
        void ClearExpiredCachedFiles(int secondsFileRemainingInCache, Action<int> resultCallback);
        void ClearAllCachedFiles(Action<int> resultCallback);
        /// <summary>
        /// The caller steps through the returned IEnumerator; the timeout defaults to 5 seconds.
        /// </summary>
        System.Collections.IEnumerator GetTexture(string remoteTextureUrl, Action<Texture2D, bool> callback, float timeoutSeconds = 5f, Texture2D fallbackTexture = null);
        bool IsFileCached(string fileName);
        string GetLocalPathForFile(string fileName);
        void StoreTextureInLocalCache(Texture2D texture2D, string localTexturePath);
    }
}
