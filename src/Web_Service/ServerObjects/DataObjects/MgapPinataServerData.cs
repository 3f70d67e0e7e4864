using System.Collections.Generic;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// An after-purchase piñata game: its piñatas in the order they appear and the seconds to
    /// play them.
    /// </summary>
    public class MgapPinataServerData
    {
        public string MiniGameId;
        public int EconomyId;
        public int DurationInSeconds;
        public List<MgapPinataRewardServerData> Pinatas = new List<MgapPinataRewardServerData>();
    }
}
