/*
 * Album-page variant of the progress bar. It overrides the base class's color hook and copies the
 * album page's bar, stroke and background colors from the given album assets onto the three
 * matching images.
 */
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.Views.AlbumPage;

namespace PirateKings.Collections.Views
{
    public class AlbumPageProgressBarView : BasePageProgressBarView
    {
        protected override void SetProgressBarColors(AlbumAssets assets)
        {
            _barImage.color = assets.AlbumPageProgressBarColor;
            _barStrokeImage.color = assets.AlbumPageProgressBarStrokeColor;
            _barBackgroundImage.color = assets.AlbumPageProgressBarBackgroundColor;
        }
    }
}
