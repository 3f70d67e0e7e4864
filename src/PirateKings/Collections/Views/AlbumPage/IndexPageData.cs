/*
 * Plain data holder with settable properties, bundling the card-set icon asset, album assets, a
 * timer object, the album view model and a banner sprite into one object. It has no logic of its
 * own.
 */
using PirateKings.Collections.AssetBundles;
using PirateKings.Framework.Services.Timers;
using UnityEngine;

namespace PirateKings.Collections.Views.AlbumPage
{
    public class IndexPageData
    {
        public CardSetsIconAsset CardSetsIconAsset { get; set; }
        public AlbumAssets AlbumAssets { get; set; }
        public ITimerObject TimerObject { get; set; }
        public AlbumViewModel AlbumViewModel { get; set; }
        public Sprite BannerImage { get; set; }
    }
}
