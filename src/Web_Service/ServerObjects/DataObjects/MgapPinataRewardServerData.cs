using System.Collections.Generic;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One piñata: the rewards of its taps and what it drops when it breaks.
    /// </summary>
    public class MgapPinataRewardServerData
    {
        public List<PinataTapServerData> TapRewards = new List<PinataTapServerData>();
        public List<MgapValuableServerData> FinalRewards = new List<MgapValuableServerData>();
    }
}
