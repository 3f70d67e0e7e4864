/*
 * Fetches album, general, card and pack bundles from URLs built from the configured bundles
 * address, a path and the bundle version. Each URL maps to one promise in _loads, so repeated and
 * overlapping requests share a single download and a single created bundle. A failed download
 * removes its entry so it can be tried again. The bundle object is built only after a successful
 * download, and it is built from the ids and from the collections service's loaded album data.
 */
using System;
using System.Collections.Generic;
using MideRel;
using PirateKings.Collections.AssetBundles.Card;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Data;
using PirateKings.Utils;
using PirateKingsConfigurationEditor;
using RSG;
using UnityEngine;
using UnityEngine.Networking;

namespace PirateKings.Collections.AssetBundles.Utils
{
    /// <summary>
    /// Downloads the collections bundles from the bundles address and keeps each loaded bundle
    /// until UnloadAllAssets; a bundle asked for again while it loads shares that load. The art the
    /// bundles hold does not come with the download here: a bundle's assets are blank placeholders,
    /// one for each set and card of the album the bundle belongs to.
    /// </summary>
    public class CollectionsBundleLoader
    {
        private readonly Dictionary<string, object> _loads = new Dictionary<string, object>();

        public IPromise<AlbumAssetBundle> LoadAlbumAssetBundle(AssetBundleData albumBundleData)
        {
            string url = BundleUrl("albums/" + albumBundleData.Id + "/album", albumBundleData);
            // The entry is removed after Load has returned its promise, so this caller still gets
            // the bundle, while the next call starts a fresh download.
            IPromise<AlbumAssetBundle> load = Load(url, () => CreateAlbumAssetBundle(albumBundleData.Id));
            if (JellyServiceLocator.CollectionsService.GetAlbumById(albumBundleData.Id) == null)
            {
                // Made before its album's sets are known, this bundle would lack their thumbnails.
                _loads.Remove(url);
            }
            return load;
        }

        public IPromise<CardGeneralAssetBundle> LoadCardGeneralAssetBundle(string albumId, AssetBundleData generalAssetsBundleData)
        {
            string url = BundleUrl("albums/" + albumId + "/general/" + generalAssetsBundleData.Id, generalAssetsBundleData);
            return Load(url, ScriptableObject.CreateInstance<CardGeneralAssetBundle>);
        }

        public IPromise<CardAssetBundle> LoadCardAssetBundle(string albumId, AssetBundleData cardBundleData)
        {
            string url = BundleUrl("albums/" + albumId + "/cards/" + cardBundleData.Id, cardBundleData);
            // The card bundle is created only after the download succeeds, and its card id comes
            // from the bundle data.
            return Load(url, () =>
            {
                CardAssetBundle bundle = ScriptableObject.CreateInstance<CardAssetBundle>();
                bundle.CardAsset.CardId = cardBundleData.Id;
                return bundle;
            });
        }

        public IPromise<PackAssetBundle> LoadCardPackBundle(AssetBundleData packBundleData)
        {
            string url = BundleUrl("packs/" + packBundleData.Id, packBundleData);
            return Load(url, () =>
            {
                PackAssetBundle bundle = ScriptableObject.CreateInstance<PackAssetBundle>();
                bundle.Id = packBundleData.Id;
                return bundle;
            });
        }

        /// <summary>
        /// Forgets every bundle, so the next request downloads it again.
        /// </summary>
        public void UnloadAllAssets()
        {
            // Downloads still in flight resolve for their callers, but their results are no longer
            // shared with later requests.
            _loads.Clear();
        }

        private static string BundleUrl(string path, AssetBundleData bundleData)
        {
            // Trailing slashes on the configured address are trimmed, so exactly one slash
            // separates it from the path. Address X/, album id 7 and version 3 give
            // X/albums/7/album/3. Because the version is part of the URL and the key, a new
            // version downloads again.
            return PirateKingsClientMasterConfiguration.Instance.CollectionsBundlesAddress.TrimEnd('/') + "/" + path + "/" + bundleData.Version;
        }

        private IPromise<T> Load<T>(string url, Func<T> createBundle)
        {
            object load;
            // A URL seen before returns the same promise, pending or settled, so every caller
            // shares one download and one created bundle.
            if (_loads.TryGetValue(url, out load))
            {
                return (IPromise<T>)load;
            }

            Promise<T> promise = new Promise<T>();
            // The promise is stored before the request goes out, so a second call made during the
            // download finds it and does not start another one.
            _loads.Add(url, promise);
            UnityWebRequest request = UnityWebRequest.Get(url);
            request.SendWebRequest().completed += operation =>
            {
                if (request.result == UnityWebRequest.Result.Success)
                {
                    // createBundle runs inside the completion callback, so it reads the
                    // collections data as it is when the download finishes.
                    promise.SafeResolve(createBundle());
                }
                else
                {
                    // A failed load is forgotten so the next request retries, and callers already
                    // holding this promise get the rejection.
                    _loads.Remove(url);
                    promise.SafeReject(new Exception("Collections bundle download failed: " + url + " (" + request.error + ")"));
                }
                request.Dispose();
            };
            return promise;
        }

        /// <summary>
        /// Builds one thumbnails asset per card set of the loaded album, in the album's set and
        /// card order, each holding a blank 2x2 texture per card. An album that is not loaded gives
        /// an empty bundle.
        /// </summary>
        private static AlbumAssetBundle CreateAlbumAssetBundle(string albumId)
        {
            AlbumAssetBundle bundle = ScriptableObject.CreateInstance<AlbumAssetBundle>();
            AlbumViewModel album = JellyServiceLocator.CollectionsService.GetAlbumById(albumId);
            if (album == null)
            {
                return bundle;
            }

            foreach (CardSetViewModel cardSet in album.CardSets)
            {
                CardSetThumbnailsAssets thumbnails = ScriptableObject.CreateInstance<CardSetThumbnailsAssets>();
                thumbnails.CardSetId = cardSet.CardSetId;
                foreach (CardViewModel card in cardSet.Cards)
                {
                    thumbnails.CardThumbnails.Add(new CardThumbnailData { CardId = card.CardId, Thumbnail = new Texture2D(2, 2) });
                }
                bundle.SetThumbnailsAssets.Add(thumbnails);
            }
            return bundle;
        }
    }
}
