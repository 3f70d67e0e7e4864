using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetBundles.CardSetThumbnails.Assets;
using PirateKings.Collections.AssetBundles.General;

namespace PirateKings.Collections.Models
{
    /// <summary>
    /// What a set's page shows: the set and the art of its album, set icon, card thumbnails and card
    /// back. CardSetPageAssetGetter fills it.
    /// </summary>
    public class CardSetPageData
    {
        public CardSetViewModel CardSetViewModel { get; set; }
        public AlbumAssets AlbumAssets { get; set; }
        public CardSetIconAsset CardSetIconAsset { get; set; }
        public CardSetThumbnailsAssets CardSetThumbnailsAssets { get; set; }
        public CardGeneralAssets CardGeneralAssets { get; set; }
    }
}
