using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A bomb strike target: its map or boss, its items, each bomb's damage, progress and texts.
    /// </summary>
    public class MissionBsTargetServerData
    {
        public int TargetEconomyId;
        public string TargetEconomyName;
        public BsTargetMapType MapType;
        public BsBossType BossType;
        public List<MissionBsTargetItemServerData> Items;
        public Dictionary<BombType, int> BombsDamagePoints;
        public MissionTargetProgressionServerData TargetProgression;
        public MissionTargetDescriptionServerData TargetDescription;
    }
}
