/*
 * Loads a challenge's visual data by asset bundle id and version and returns it as a promise.
 */
using PirateKings.Framework.DataTypes.Challenges;
using RSG;

namespace PirateKings.Game.Challenges
{
    public interface IChallengeBundleLoader
    {
        IPromise<ChallengeVisualData> LoadChallengeAssets(string assetBundleId, int assetBundleVersion);
    }
}
