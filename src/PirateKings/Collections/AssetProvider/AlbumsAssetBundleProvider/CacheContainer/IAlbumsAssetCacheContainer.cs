/*
 * Declares a container holding one Cache per album asset kind, seven in all, exposed as read-only
 * properties. Clear methods empty these caches in groups: all assets, album, general or pack
 * assets, all card assets, or one card.
 */
namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.CacheContainer
{
    using PirateKings.Collections.AssetBundles;
    using PirateKings.Collections.AssetBundles.Card.Assets;
    using PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets;
    using PirateKings.Collections.AssetBundles.General;

    public interface IAlbumsAssetCacheContainer
    {
        Cache<AlbumAssets> AlbumAssetsCache { get; }

        Cache<AlbumOffSeasonAssets> AlbumOffSeasonAssetsCache { get; }

        Cache<CardSetsIconAsset> CardSetsIconAssetCache { get; }

        Cache<CardGeneralAssets> CardGeneralAssetsCache { get; }

        Cache<CardPackAssets> CardPackAssetsCache { get; }

        Cache<CardAsset> CardAssetCache { get; }

        Cache<CardSetThumbnailsAssets> CardSetThumbnailsAssetsCache { get; }

        void ClearAllAssetsCache();

        void ClearAllAlbumsAssetsCache();

        void ClearAllGeneralAssetsCache();

        void ClearPackAssetsCache();

        /// <summary>
        /// Takes a card id, so one card's cached asset can be dropped while the other cards' assets
        /// stay cached.
        /// </summary>
        void ClearCardAssetCache(string cardId);

        void ClearAllCardAssetsCache();
    }
}
