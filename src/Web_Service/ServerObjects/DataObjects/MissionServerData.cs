using System.Collections.Generic;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The mission card as the server keeps it: title, time left, grand prize and targets in order.
    /// </summary>
    public class MissionServerData
    {
        public string MissionId;
        public string MissionTitle;
        public int RemainingTimeInSeconds;
        public List<MissionValuableServerData> GrandPrize;
        public List<MissionTargetServerData> Targets;
    }
}
