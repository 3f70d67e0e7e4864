/*
 * Struct payload pairing a mission id and target index with an IslandItemType.
 */
namespace PirateKings.Framework.DataTypes.Missions.BuildIslandTarget
{
    public struct UpgradeItemSignalData
    {
        public string MissionId;
        public int TargetIndex;
        public IslandItemType IslandItemType;
    }
}
