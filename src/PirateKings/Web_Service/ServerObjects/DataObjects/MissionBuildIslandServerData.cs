/*
 * Server payload for a build-island mission: island level, bundle version and per-item state.
 * ToString reports only the item count and treats a null list as zero.
 */
using System.Collections.Generic;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    public class MissionBuildIslandServerData
    {
        public int IslandLevel;
        public int AssetBundleVersion;
        public List<MissionIslandItemServerData> ItemsState;

        public override string ToString()
        {
            return "IslandLevel = " + IslandLevel + ", AssetBundleVersion = " + AssetBundleVersion + ", Items = " + (ItemsState == null ? 0 : ItemsState.Count);
        }
    }
}
