/*
 * Holds seven caches, one for each asset kind, that map an id string to the promise loading that
 * asset. AlbumsAssetProvider looks entries up and adds them, and each of its Unload methods calls
 * one Clear method here. The Clear methods group the caches by the bundle their assets come from.
 */
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetBundles.Card.Assets;
using RSG;
using System.Collections.Generic;

namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.CacheContainer
{
    public class AlbumsAssetCacheContainer : IAlbumsAssetCacheContainer
    {
        public Cache<AlbumAssets> AlbumAssetsCache { get; private set; }
        public Cache<AlbumOffSeasonAssets> AlbumOffSeasonAssetsCache { get; private set; }
        public Cache<CardSetsIconAsset> CardSetsIconAssetCache { get; private set; }
        public Cache<AssetBundles.General.CardGeneralAssets> CardGeneralAssetsCache { get; private set; }
        public Cache<AssetBundles.General.CardPackAssets> CardPackAssetsCache { get; private set; }
        public Cache<CardAsset> CardAssetCache { get; private set; }
        public Cache<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets> CardSetThumbnailsAssetsCache { get; private set; }

        /// <summary>
        /// All seven caches are created here, so the properties are never null after construction
        /// and the Clear methods need no null checks.
        /// </summary>
        public AlbumsAssetCacheContainer()
        {
            AlbumAssetsCache = new Cache<AlbumAssets>();
            AlbumOffSeasonAssetsCache = new Cache<AlbumOffSeasonAssets>();
            CardSetsIconAssetCache = new Cache<CardSetsIconAsset>();
            CardGeneralAssetsCache = new Cache<AssetBundles.General.CardGeneralAssets>();
            CardPackAssetsCache = new Cache<AssetBundles.General.CardPackAssets>();
            CardAssetCache = new Cache<CardAsset>();
            CardSetThumbnailsAssetsCache = new Cache<AssetBundles.CardSetThumbnails.Assets.CardSetThumbnailsAssets>();
        }

        /// <summary>
        /// Calls the four group clears, which between them empty all seven caches.
        /// </summary>
        public void ClearAllAssetsCache()
        {
            ClearAllAlbumsAssetsCache();
            ClearAllGeneralAssetsCache();
            ClearPackAssetsCache();
            ClearAllCardAssetsCache();
        }

        /// <summary>
        /// Thumbnails are cleared together with the album caches because both getters take the
        /// thumbnails out of the album bundle.
        /// </summary>
        public void ClearAllAlbumsAssetsCache()
        {
            AlbumAssetsCache.Clear();
            AlbumOffSeasonAssetsCache.Clear();
            CardSetThumbnailsAssetsCache.Clear();
        }

        /// <summary>
        /// Set icons and general assets both come from the card general bundle, so they are cleared
        /// together.
        /// </summary>
        public void ClearAllGeneralAssetsCache()
        {    
            CardSetsIconAssetCache.Clear();
            CardGeneralAssetsCache.Clear();
        }

        public void ClearPackAssetsCache()
        {
            CardPackAssetsCache.Clear();
        }

        public void ClearAllCardAssetsCache()
        {
            CardAssetCache.Clear();
        }

        /// <summary>
        /// Removes only this card's promise. An id that is not cached is left alone.
        /// </summary>
        public void ClearCardAssetCache(string cardId)
        {
            if (CardAssetCache.ContainsKey(cardId))
            {
                CardAssetCache.Remove(cardId);
            }
        }
    }
}
