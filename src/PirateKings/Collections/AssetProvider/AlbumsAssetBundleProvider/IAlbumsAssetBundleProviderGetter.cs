/*
 * Declares the loading side of the album asset bundle provider. Each method takes an
 * AssetBundleData describing a bundle, and some also take an album or card set id. Each returns an
 * RSG promise typed to the asset object it delivers.
 */
namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider
{
    using AssetBundles;
    using AssetBundles.Card.Assets;
    using AssetBundles.CardSetThumbnails.Assets;
    using AssetBundles.General;
    using RSG;

    public interface IAlbumsAssetBundleProviderGetter
    {
        IPromise<AlbumAssets> GetAlbumAssets(AssetBundleData albumBundleData);

        IPromise<CardSetsIconAsset> GetCardSetsIconAssets(string albumId, AssetBundleData generalAssetsBundleData);

        IPromise<AlbumOffSeasonAssets> GetAlbumOffSeasonAssets(AssetBundleData albumBundleData);

        IPromise<CardAsset> GetCardAsset(string albumId, AssetBundleData cardBundleData);

        IPromise<CardSetThumbnailsAssets> GetCardSetThumbnailAssets(string cardSetId, AssetBundleData albumBundleData);

        IPromise<CardGeneralAssets> GetAlbumGeneralAssets(string albumId, AssetBundleData generalAssetsBundleData);

        IPromise<CardPackAssets> GetCardPackAssets(AssetBundleData packBundleData);
    }
}
