using System;
using System.Collections;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Assets.Scripts.Managers
{
    /// <summary>
    /// Hands out downloadable island content. The player carries no asset bundles, so every
    /// request ends with null after a frame.
    /// </summary>
    public class ResourceManager
    {
        public IEnumerator GetIslandData<T>(int islandLevel, Action<T> callback) where T : class
        {
            yield return null;
            Debugger.Log("ResourceManager: no " + typeof(T).Name + " for island " + islandLevel, Debugger.LogLevelType.Warn);
            callback?.Invoke(null);
        }
    }
}
