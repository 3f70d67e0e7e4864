/*
 * Struct payload holding a bundle reload flag and a Promise that the receiver can resolve or
 * reject.
 */
namespace PirateKings.Framework.DataTypes.Missions
{
    using PirateKings.Framework.DataTypes.MiniGames;
    using RSG;

    public struct ShowMissionIntroSignalData
    {
        public bool ForceRetryLoadAssetBundle;

        public Promise OnCompletedPromise;
    }
}
