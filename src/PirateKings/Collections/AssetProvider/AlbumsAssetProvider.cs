/*
 * Front door for Collections assets. Each Get method returns a cached promise for the asset's id
 * and calls the getter only on the first request for that id. Each Unload method clears the
 * matching cache group and then calls the unloader. The constructor gives the remote getter and
 * unloader one shared CollectionsBundleLoader, so loads and the full unload work on the same
 * loader state. Promises, not results, are cached: requests for an id still loading share one
 * load, and a rejected promise stays cached until the matching Unload clears it.
 */
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetBundles.Card.Assets;
using PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider;
using PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.CacheContainer;
using PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.RemoteAlbumsAssetBundleProviders;
using RSG;
using PirateKings.Collections.AssetBundles.Utils;

namespace PirateKings.Collections.AssetProvider
{
    public class AlbumsAssetProvider : IAlbumsAssetProvider
    {
        /// <summary>
        /// Both fields are set in the constructor, always to the remote implementations.
        /// </summary>
        private IAlbumsAssetBundleProviderGetter _getter;
        private IAlbumsAssetBundleProviderUnloader _unloader;
        /// <summary>
        /// Maps ids to promises. It is created as a field initialiser, so it exists before any Get
        /// call.
        /// </summary>
        private IAlbumsAssetCacheContainer _albumsAssetCacheContainer = new AlbumsAssetCacheContainer();
        
        private readonly CollectionsBundleLoader _remoteBundlesLoader = new CollectionsBundleLoader();

        public AlbumsAssetProvider()
        {
            _getter = new RemoteAlbumsAssetBundleProviderGetter(_remoteBundlesLoader);
            _unloader = new RemoteAlbumsAssetBundleProviderUnloader(_remoteBundlesLoader);
        }

        /// <summary>
        /// Example: two calls with the same Id return the same promise object. The second call
        /// finds it in AlbumAssetsCache and never reaches the getter.
        /// </summary>
        public IPromise<AlbumAssets> GetAlbumAssets(AssetBundleData albumBundleData)
        {
            IPromise<AlbumAssets> albumBundleLoadPromise;
            
            if (!_albumsAssetCacheContainer.AlbumAssetsCache.TryGetValue(albumBundleData.Id, out albumBundleLoadPromise))
            {
                albumBundleLoadPromise = _getter.GetAlbumAssets(albumBundleData);
                _albumsAssetCacheContainer.AlbumAssetsCache.Add(albumBundleData.Id, albumBundleLoadPromise);
            }
            return albumBundleLoadPromise;
        }

        public IPromise<AlbumOffSeasonAssets> GetAlbumOffSeasonAssets(AssetBundleData albumBundleData)
        {
            IPromise<AlbumOffSeasonAssets> albumOffSeasonAssetBundleLoadPromise;
            if (!_albumsAssetCacheContainer.AlbumOffSeasonAssetsCache.TryGetValue(albumBundleData.Id, out albumOffSeasonAssetBundleLoadPromise))
            {
                albumOffSeasonAssetBundleLoadPromise = _getter.GetAlbumOffSeasonAssets(albumBundleData);
                _albumsAssetCacheContainer.AlbumOffSeasonAssetsCache.Add(albumBundleData.Id, albumOffSeasonAssetBundleLoadPromise);
            }
            return albumOffSeasonAssetBundleLoadPromise;
        }

        /// <summary>
        /// Keyed by the card bundle id alone. The same id requested under two albums shares one
        /// entry, and the albumId from the first call is the one that reached the getter.
        /// </summary>
        public IPromise<CardAsset> GetCardAsset(string albumId, AssetBundleData cardBundleData)
        {
            IPromise<CardAsset> cardAssetLoadPromise;
            if (!_albumsAssetCacheContainer.CardAssetCache.TryGetValue(cardBundleData.Id, out cardAssetLoadPromise))
            {
                cardAssetLoadPromise = _getter.GetCardAsset(albumId, cardBundleData);                
                _albumsAssetCacheContainer.CardAssetCache.Add(cardBundleData.Id, cardAssetLoadPromise);
            }
            return cardAssetLoadPromise;
        }

        /// <summary>
        /// Keyed by cardSetId, not by the album bundle id, because one album bundle holds
        /// thumbnails for several sets. Each set gets its own entry even though all of them load
        /// the same album bundle.
        /// </summary>
        public IPromise<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets> GetCardSetThumbnailAssets(string cardSetId, AssetBundleData albumBundleData)
        {
            IPromise<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets> cardSetThumbnailsAssetsLoadPromise; 
            if (!_albumsAssetCacheContainer.CardSetThumbnailsAssetsCache.TryGetValue(cardSetId, out cardSetThumbnailsAssetsLoadPromise))
            {
                cardSetThumbnailsAssetsLoadPromise = _getter.GetCardSetThumbnailAssets(cardSetId, albumBundleData);                
                _albumsAssetCacheContainer.CardSetThumbnailsAssetsCache.Add(cardSetId, cardSetThumbnailsAssetsLoadPromise);
            }
            return cardSetThumbnailsAssetsLoadPromise;
        }

        public IPromise<AssetBundles.General.CardPackAssets> GetCardPackAssets(AssetBundleData packBundleData)
        {
            IPromise<AssetBundles.General.CardPackAssets> packAssetsBundleLoadPromise;
            if (!_albumsAssetCacheContainer.CardPackAssetsCache.TryGetValue(packBundleData.Id, out packAssetsBundleLoadPromise))
            {
                packAssetsBundleLoadPromise = _getter.GetCardPackAssets(packBundleData);                
                _albumsAssetCacheContainer.CardPackAssetsCache.Add(packBundleData.Id, packAssetsBundleLoadPromise);
            }
            return packAssetsBundleLoadPromise;
        }

        /// <summary>
        /// Icons and general assets come from the same bundle but live in separate caches. Each is
        /// keyed by generalAssetsBundleData.Id and first fetched when it is first asked for.
        /// </summary>
        public IPromise<CardSetsIconAsset> GetCardSetsIconAssets(string albumId, AssetBundleData generalAssetsBundleData)
        {
            IPromise<CardSetsIconAsset> generalAssetsBundleLoadPromise;
            if (!_albumsAssetCacheContainer.CardSetsIconAssetCache.TryGetValue(generalAssetsBundleData.Id, out generalAssetsBundleLoadPromise))
            {
                generalAssetsBundleLoadPromise = _getter.GetCardSetsIconAssets(albumId, generalAssetsBundleData);                
                _albumsAssetCacheContainer.CardSetsIconAssetCache.Add(generalAssetsBundleData.Id, generalAssetsBundleLoadPromise);
            }
            return generalAssetsBundleLoadPromise;
        }

        public IPromise<AssetBundles.General.CardGeneralAssets> GetAlbumGeneralAssets(string albumId, AssetBundleData generalAssetsBundleData)
        {
            IPromise<AssetBundles.General.CardGeneralAssets> generalAssetsBundleLoadPromise;
            if (!_albumsAssetCacheContainer.CardGeneralAssetsCache.TryGetValue(generalAssetsBundleData.Id, out generalAssetsBundleLoadPromise))
            {
                generalAssetsBundleLoadPromise = _getter.GetAlbumGeneralAssets(albumId, generalAssetsBundleData);                
                _albumsAssetCacheContainer.CardGeneralAssetsCache.Add(generalAssetsBundleData.Id, generalAssetsBundleLoadPromise);
            }
            return generalAssetsBundleLoadPromise;
        }

        /// <summary>
        /// Empties every cache and then asks the unloader to release the loaded bundles. After
        /// this, every Get starts a fresh load.
        /// </summary>
        public void UnloadAllAssets()
        {
            _albumsAssetCacheContainer.ClearAllAssetsCache();
            _unloader.UnloadAllAssets();
        }

        /// <summary>
        /// Clears the album, off-season and thumbnail entries. With the remote unloader, the loaded
        /// album bundle stays in the loader.
        /// </summary>
        public void UnloadAlbumAssets()
        {
            _albumsAssetCacheContainer.ClearAllAlbumsAssetsCache();
            _unloader.UnloadAlbumAssets();
        }

        public void UnloadGeneralAssets()
        {
            _albumsAssetCacheContainer.ClearAllGeneralAssetsCache();
            _unloader.UnloadGeneralAssets();
        }

        public void UnloadPackAssets()
        {
            _albumsAssetCacheContainer.ClearPackAssetsCache();
            _unloader.UnloadPackAssets();
        }

        /// <summary>
        /// Removes only this card's promise, and an uncached id is ignored. The next GetCardAsset
        /// call for that id reaches the getter again.
        /// </summary>
        public void UnloadCardAsset(string cardId)
        {
            _albumsAssetCacheContainer.ClearCardAssetCache(cardId);
            _unloader.UnloadCardAsset(cardId);
        }

        public void UnloadAllCardAssets()
        {
            _albumsAssetCacheContainer.ClearAllCardAssetsCache();
            _unloader.UnloadAllCardAssets();
        }
    }
}
