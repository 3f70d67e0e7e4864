/*
 * Each bundle id and version pair is loaded once, from the game's resources, and cached in a
 * dictionary. Every call returns an already-resolved promise, because the load itself happens at
 * once.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Challenges;
using RSG;
using UnityEngine;

namespace PirateKings.Game.Challenges
{
    /// <summary>
    /// Loads a challenge's art from the game's resources, once for each bundle id and version.
    /// </summary>
    public class ChallengeBundleLoader : IChallengeBundleLoader
    {
        /// <summary>
        /// {0} is the bundle id; the version is not part of the path, so two versions of one id
        /// load the same sprite but are cached under separate keys.
        /// </summary>
        private const string COUNTER_POINTS_SPRITE_PATH = "Challenges/{0}/CounterPoints";

        private readonly Dictionary<string, ChallengeVisualData> _loaded = new Dictionary<string, ChallengeVisualData>();

        public IPromise<ChallengeVisualData> LoadChallengeAssets(string assetBundleId, int assetBundleVersion)
        {
            // Example: id "abc" with version 3 gives the key "abc@3".
            string key = assetBundleId + "@" + assetBundleVersion;
            ChallengeVisualData visualData;
            if (!_loaded.TryGetValue(key, out visualData))
            {
                visualData = new ChallengeVisualData
                {
                    CounterPointsSprite = Resources.Load<Sprite>(string.Format(COUNTER_POINTS_SPRITE_PATH, assetBundleId))
                };
                // A null result from Resources.Load, when nothing is at the path, is cached too
                // and never retried.
                _loaded[key] = visualData;
            }
            return Promise<ChallengeVisualData>.Resolved(visualData);
        }
    }
}
