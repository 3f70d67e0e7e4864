using PirateKings.Framework.DataTypes.Missions;
using RSG;

namespace PirateKings.Game.Missions
{
    public interface IMissionBundleLoader
    {
        /// <summary>
        /// forceRetry loads again a bundle whose earlier load failed.
        /// </summary>
        IPromise<MissionVisualData> LoadMissionAssets(string assetBundleId, int assetBundleVersion, bool forceRetry);
    }
}
