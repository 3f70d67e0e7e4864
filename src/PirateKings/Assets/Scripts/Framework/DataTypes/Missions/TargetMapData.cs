using PirateKings.Framework.DataTypes.Missions;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Missions
{
    /// <summary>
    /// One stop of the mission card's map: the target's game, its state and whether a prize chest
    /// follows it.
    /// </summary>
    public struct TargetMapData
    {
        public MissionTargetGameType TargetType;
        public MissionTargetStatus Status;
        public bool HasChest;
    }
}
