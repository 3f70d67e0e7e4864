using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One target on the mission card: its game, its state and the prizes it pays when completed.
    /// </summary>
    public class MissionTargetServerData
    {
        public string TargetId;
        public MissionTargetGameType TargetType;
        public MissionTargetStatus Status;
        public List<MissionValuableServerData> Prizes;
    }
}
