/*
 * Answers from a cache keyed by bundle id and version, so repeated calls return the same visual
 * data without touching Resources again. The card map sprite alone decides success; the popup
 * background and button are loaded alongside it and may be null. Results come back as promises
 * that are already settled, so a caller's Then or Catch runs immediately.
 */
using System;
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions;
using RSG;
using UnityEngine;

namespace PirateKings.Game.Missions
{
    /// <summary>
    /// Loads a mission's pictures from its asset bundle under Resources/Missions/&lt;bundle id&gt;,
    /// once per bundle version. A failed load is not tried again until a forced retry.
    /// </summary>
    public class MissionBundleLoader : IMissionBundleLoader
    {
        private const string BUNDLE_PATH_FORMAT = "Missions/{0}/{1}";

        private readonly Dictionary<string, MissionVisualData> _loaded = new Dictionary<string, MissionVisualData>();
        private readonly HashSet<string> _failed = new HashSet<string>();

        public IPromise<MissionVisualData> LoadMissionAssets(string assetBundleId, int assetBundleVersion, bool forceRetry)
        {
            // For example, bundle "mission_7" at version 3 gives the key "mission_7@3", so a new
            // version is loaded afresh rather than served from the cache.
            var key = assetBundleId + "@" + assetBundleVersion;
            MissionVisualData visualData;
            if (_loaded.TryGetValue(key, out visualData))
            {
                return Promise<MissionVisualData>.Resolved(visualData);
            }

            // A key that failed before is skipped unless forceRetry is set; skipping gives null,
            // which rejects it again.
            var missionCardMap = _failed.Contains(key) && !forceRetry ? null : LoadSprite(assetBundleId, "MissionCardMap");
            if (missionCardMap == null)
            {
                _failed.Add(key);
                return Promise<MissionVisualData>.Rejected(new Exception("No mission assets in bundle " + key));
            }

            // A successful load clears any earlier failure mark for the key.
            _failed.Remove(key);
            visualData = new MissionVisualData(missionCardMap, LoadSprite(assetBundleId, "IntroPopupBackground"), LoadSprite(assetBundleId, "IntroPopupButton"));
            _loaded[key] = visualData;
            return Promise<MissionVisualData>.Resolved(visualData);
        }

        private static Sprite LoadSprite(string assetBundleId, string assetName)
        {
            return Resources.Load<Sprite>(string.Format(BUNDLE_PATH_FORMAT, assetBundleId, assetName));
        }
    }
}
