/*
 * The listeners receive a single DownloadingBundleInfo argument per dispatch from
 * PirateKings.Framework.DataTypes.
 */
using PirateKings.Framework.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class DownloadingAssetBundleSignal : Signal<DownloadingBundleInfo>
    {
        public DownloadingAssetBundleSignal()
        {
        }
    }
}
