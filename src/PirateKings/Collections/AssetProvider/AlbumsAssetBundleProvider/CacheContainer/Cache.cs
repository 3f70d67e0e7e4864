/*
 * Keeps one promise per bundle id, so a caller can check TryGetValue or ContainsKey before
 * starting a load and Add the new promise, letting later requests share it; a rejected promise
 * removes its own entry.
 */
using System.Collections.Generic;
using MideRel.Extensions;
using RSG;
using UnityEngine;

namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.CacheContainer
{
    public class Cache<T>
    {
        private readonly Dictionary<string, IPromise<T>> _bundlePromisesById = new Dictionary<string, IPromise<T>>();
        
        public Cache()
        {
        }

        public bool TryGetValue (string bundleId, out IPromise<T> promise)
        {
            return _bundlePromisesById.TryGetValue(bundleId, out promise);
        }

        public void Add(string bundleId, IPromise<T> promise)
        {
            _bundlePromisesById.SafeAdd(bundleId, promise);
            
            // Removing the entry on rejection lets the next request for this id start a new load
            // instead of getting the same failure again.
            promise.Catch(e =>
            {
                Remove(bundleId);
            });
        }

        public void Clear()
        {
            _bundlePromisesById.Clear();
        }

        public bool ContainsKey(string bundleId)
        {
            return _bundlePromisesById.ContainsKey(bundleId);
        }

        public void Remove(string bundleId)
        {
            _bundlePromisesById.Remove(bundleId);
        }
    }
}
