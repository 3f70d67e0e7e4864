using System;
using System.Collections;

namespace PirateKings.Assets.Scripts.Managers
{
    /// <summary>
    /// Hands out downloadable island content. The game carries no asset bundles, so a request ends
    /// after a frame with a blank package, its art left as placeholders.
    /// </summary>
    public class ResourceManager
    {
        public IEnumerator GetIslandData<T>(int islandLevel, Action<T> callback) where T : class, new()
        {
            yield return null;
            callback?.Invoke(new T());
        }
    }
}
