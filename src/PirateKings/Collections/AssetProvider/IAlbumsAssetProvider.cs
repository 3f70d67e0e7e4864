/*
 * Combines in one interface the same seven promise-returning getters and six unload methods that
 * the bundle provider's getter and unloader interfaces declare separately. The signatures are
 * repeated rather than inherited, so a consumer can load and release album assets through a single
 * dependency.
 */
namespace PirateKings.Collections.AssetProvider
{
    using AssetBundles;
    using AssetBundles.Card.Assets;
    using AssetBundles.General;
    using AssetBundles.CardSetThumbnails.Assets;
    using RSG;

    public interface IAlbumsAssetProvider
    {
        IPromise<AlbumAssets> GetAlbumAssets(AssetBundleData albumBundleData);

        IPromise<AlbumOffSeasonAssets> GetAlbumOffSeasonAssets(AssetBundleData albumBundleData);

        IPromise<CardAsset> GetCardAsset(string albumId, AssetBundleData cardBundleData);

        IPromise<CardSetThumbnailsAssets> GetCardSetThumbnailAssets(string cardSetId, AssetBundleData albumBundleData);

        IPromise<CardGeneralAssets> GetAlbumGeneralAssets(string albumId, AssetBundleData generalAssetsBundleData);

        IPromise<CardPackAssets> GetCardPackAssets(AssetBundleData packBundleData);

        IPromise<CardSetsIconAsset> GetCardSetsIconAssets(string albumId, AssetBundleData generalAssetsBundleData);

        void UnloadAllAssets();

        void UnloadAlbumAssets();

        void UnloadGeneralAssets();

        void UnloadPackAssets();

        /// <summary>
        /// The only unload method that takes an argument: the id of the card whose asset is
        /// released.
        /// </summary>
        void UnloadCardAsset(string cardId);

        void UnloadAllCardAssets();
    }
}
