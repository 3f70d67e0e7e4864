/*
 * Loads one group of album art for a set's page and writes it into the given CardSetPageData. Each
 * method asks the asset provider for assets from a bundle the collections service names. It stores
 * the loaded value in one field of the page data and resolves with no value. A rejected load
 * passes through as a rejection and leaves its field unset. All four methods write to the same
 * page data object, each to a different field.
 */
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.Models;
using RSG;

namespace PirateKings.Collections.Commands
{
    public partial class CardSetPageAssetGetter
    {
        private IPromise FillCardSetDataWithAlbumAssets(string albumId, CardSetPageData cardSetPageData)
        {
            return _albumsAssetProvider.GetAlbumAssets(_collectionsService.GetAlbumAssetBundleById(albumId))
                .Then(albumAssets =>
                {
                    cardSetPageData.AlbumAssets = albumAssets;
                    return Promise.Resolved();
                });
        }

        private IPromise FillCardSetDataWithCardSetsIconAssets(string albumId, CardSetPageData cardSetPageData)
        {
            // Set icons come from the album's general bundle, while album assets use its main
            // bundle.
            return _albumsAssetProvider.GetCardSetsIconAssets(albumId, _collectionsService.GetAlbumGeneralAssetBundleById(albumId))
                .Then(cardSetsIconAsset =>
                {
                    // The icon is picked by the page data's set id, so CardSetViewModel must be
                    // set before this runs.
                    cardSetPageData.CardSetIconAsset = cardSetsIconAsset.GetCardSetIconAssetByCardSetId(cardSetPageData.CardSetViewModel.CardSetId);
                    return Promise.Resolved();
                });
        }

        /// <summary>
        /// The thumbnails come from the bundle of the set's album.
        /// </summary>
        private IPromise FillCardSetDataWithCardSetThumbnailAssets(string cardSetId, CardSetPageData cardSetPageData)
        {
            AssetBundleData albumBundleData = _collectionsService.GetAlbumAssetBundleById(cardSetPageData.CardSetViewModel.AlbumId);
            return _albumsAssetProvider.GetCardSetThumbnailAssets(cardSetId, albumBundleData)
                .Then(thumbnailsAssets =>
                {
                    cardSetPageData.CardSetThumbnailsAssets = thumbnailsAssets;
                    return Promise.Resolved();
                });
        }

        private IPromise FillCardSetPageDataWithAlbumGeneralAssets(string albumId, CardSetPageData cardSetPageData)
        {
            return _albumsAssetProvider.GetAlbumGeneralAssets(albumId, _collectionsService.GetAlbumGeneralAssetBundleById(albumId))
                .Then(generalAssets =>
                {
                    cardSetPageData.CardGeneralAssets = generalAssets;
                    return Promise.Resolved();
                });
        }
    }
}
