/*
 * Struct payload for a mission target scene: mission id and index, an analytics id, long prize
 * amounts keyed by string, and the game type.
 */
namespace PirateKings.Framework.DataTypes.Missions
{
    using System.Collections.Generic;

    public struct CommonTargetSceneData
    {
        public string MissionId;
        public int TargetIndex;
        public string TargetIdForAnalytics;
        public Dictionary<string, long> Prizes;
        public MissionTargetGameType TargetGameType;
    }
}
