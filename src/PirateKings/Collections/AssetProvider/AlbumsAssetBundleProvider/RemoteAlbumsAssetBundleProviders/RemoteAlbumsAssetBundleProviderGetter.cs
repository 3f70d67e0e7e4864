/*
 * Fulfils asset requests by asking CollectionsBundleLoader for a downloaded bundle and taking one
 * field out of it. Each getter creates its own Promise, resolves it with the field inside the
 * loader's Then callback, and forwards any rejection from Catch, so callers get a promise of the
 * asset and not of the bundle. Album, off-season and thumbnail requests all load the album bundle,
 * and icon and general requests load the card general bundle. The unloader shares the same loader,
 * and only its UnloadAllAssets reaches it.
 */
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetBundles.Card.Assets;
using PirateKings.Collections.AssetBundles.Utils;
using RSG;
using PirateKings.Collections.AssetBundles.General;
using System;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets;
using PirateKings.Utils;

namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.RemoteAlbumsAssetBundleProviders
{
    public class RemoteAlbumsAssetBundleProviderGetter : IAlbumsAssetBundleProviderGetter
    {
        private readonly CollectionsBundleLoader _downloader;
        
        public RemoteAlbumsAssetBundleProviderGetter(CollectionsBundleLoader downloader)
        {
            _downloader = downloader;
        }

        /// <summary>
        /// Wraps the loader's bundle promise in a new asset promise. With RSG promises, Catch also
        /// receives exceptions thrown inside the Then callback, so an error while reading
        /// AlbumAssets rejects the returned promise instead of leaving it pending.
        /// </summary>
        public IPromise<AlbumAssets> GetAlbumAssets(AssetBundleData albumBundleData)
        {
            var assetsPromise = new Promise<AlbumAssets>();
            _downloader.LoadAlbumAssetBundle(albumBundleData)
                .Then(assetBundle =>
                {
                    assetsPromise.Resolve(assetBundle.AlbumAssets);
                })
                .Catch(e =>
                {
                    assetsPromise.Reject(e);
                });
            return assetsPromise;
        }

        /// <summary>
        /// Passes albumId to the loader together with the bundle data, then resolves with the set
        /// icons from the card general bundle.
        /// </summary>
        public IPromise<CardSetsIconAsset> GetCardSetsIconAssets(string albumId, AssetBundleData generalAssetsBundleData)
        {
            var assetsPromise = new Promise<CardSetsIconAsset>();
            _downloader.LoadCardGeneralAssetBundle(albumId, generalAssetsBundleData)
                .Then(assetBundle =>
                {
                    assetsPromise.Resolve(assetBundle.CardSetsIconAsset);
                }).Catch(e =>
                {
                    assetsPromise.Reject(e);
                });
            return assetsPromise;
        }

        /// <summary>
        /// Makes the same LoadAlbumAssetBundle call as GetAlbumAssets. Whether a second call
        /// downloads again depends on CollectionsBundleLoader.
        /// </summary>
        public IPromise<AlbumOffSeasonAssets> GetAlbumOffSeasonAssets(AssetBundleData albumBundleData)
        {
            var assetPromise = new Promise<AlbumOffSeasonAssets>();
            _downloader.LoadAlbumAssetBundle(albumBundleData)
                .Then(assetBundle =>
                {
                    assetPromise.Resolve(assetBundle.AlbumOffSeasonAssets);
                }).Catch(e =>
                {
                    assetPromise.Reject(e);
                });
            return assetPromise;
        }

        /// <summary>
        /// Loads one card's own bundle, identified by albumId and cardBundleData, and resolves with
        /// its CardAsset.
        /// </summary>
        public IPromise<CardAsset> GetCardAsset(string albumId, AssetBundleData cardBundleData)
        {
            var assetsPromise = new Promise<CardAsset>();
            _downloader.LoadCardAssetBundle(albumId, cardBundleData)
                .Then(assetBundle =>
                {
                    assetsPromise.Resolve(assetBundle.CardAsset);
                }).Catch(e =>
                {
                    assetsPromise.Reject(e);
                });
            return assetsPromise;
        }

        /// <summary>
        /// Loads the whole album bundle and then picks out one set's thumbnails, comparing each
        /// entry's CardSetId with cardSetId.
        /// </summary>
        public IPromise<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets> GetCardSetThumbnailAssets(string cardSetId, AssetBundleData albumBundleData)
        {
            var assetsPromise = new Promise<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets>();
            _downloader.LoadAlbumAssetBundle(albumBundleData)
                .Then(assetBundle =>
                {
                    var cardSetThumbnailsAssets = assetBundle.SetThumbnailsAssets;
                    foreach (var thumbnailsAsset in cardSetThumbnailsAssets)
                    {
                        if (thumbnailsAsset.CardSetId != cardSetId) continue;
                        assetsPromise.Resolve(thumbnailsAsset);
                    }
                    // A promise still pending after the scan means no entry matched, so the
                    // rejection names the set id that was missing.
                    if (assetsPromise.IsPending())
                    {
                        string errorMessage = $"Thumbnails asset not found in loaded asset bundle. Set id: {cardSetId}";
                        assetsPromise.Reject(new Exception(errorMessage));    
                    }
                })
                .Catch(e =>
                {
                    assetsPromise.Reject(e);
                });
            return assetsPromise;
        }

        public IPromise<AssetBundles.General.CardGeneralAssets> GetAlbumGeneralAssets(string albumId, AssetBundleData generalAssetsBundleData)
        {
            var assetsPromise = new Promise<AssetBundles.General.CardGeneralAssets>();
            _downloader.LoadCardGeneralAssetBundle(albumId, generalAssetsBundleData)
                .Then(assetBundle =>
                {
                    assetsPromise.Resolve(assetBundle.CardGeneralAssets);
                }).Catch(e =>
                {
                    assetsPromise.Reject(e);
                });
            return assetsPromise;
        }

        /// <summary>
        /// Pack bundles are loaded through LoadCardPackBundle, which takes no album id.
        /// </summary>
        public IPromise<AssetBundles.General.CardPackAssets> GetCardPackAssets(AssetBundleData packBundleData)
        {
            var assetsPromise = new Promise<AssetBundles.General.CardPackAssets>();
            _downloader.LoadCardPackBundle(packBundleData)
                .Then(assetBundle =>
                {
                    assetsPromise.Resolve(assetBundle.CardPackAssets);
                }).Catch(e =>
                {
                    assetsPromise.Reject(e);
                });
            return assetsPromise;
        }
    }

    /// <summary>
    /// Release side of the remote provider. It holds the same loader instance as the getter, so
    /// UnloadAllAssets acts on the bundles the getter loaded.
    /// </summary>
    public class RemoteAlbumsAssetBundleProviderUnloader : IAlbumsAssetBundleProviderUnloader
    {
        private readonly CollectionsBundleLoader _remoteBundlesLoader;
        
        public RemoteAlbumsAssetBundleProviderUnloader(CollectionsBundleLoader remoteBundlesLoader)
        {
            _remoteBundlesLoader = remoteBundlesLoader;
        }
        
        /// <summary>
        /// This is the only method here that reaches the loader. The per-kind methods below leave
        /// loaded bundles in place, so for those calls only the caches cleared by
        /// AlbumsAssetProvider change.
        /// </summary>
        public void UnloadAllAssets()
        {
            _remoteBundlesLoader.UnloadAllAssets();
        }

        public void UnloadAlbumAssets()
        {
            
        }

        public void UnloadGeneralAssets()
        {
           
        }

        public void UnloadPackAssets()
        {
            
        }

        public void UnloadCardAsset(string cardId)
        {
            
        }

        public void UnloadAllCardAssets()
        {
            
        }
    }
}
