using Newtonsoft.Json;

namespace PirateKings.Web_Service.ServerObjects.Wheel
{
    /// <summary>
    /// The stake tiers of the login, in raise order, and the island level that unlocks them.
    /// </summary>
    public class BetWheelsData
    {
        public BetWheel[] Wheels;
        public int BetWheelsMinIslandlevel;

        /// <summary>
        /// A deep copy: changing its slots leaves this data as it is.
        /// </summary>
        public BetWheelsData Clone()
        {
            return JsonConvert.DeserializeObject<BetWheelsData>(JsonConvert.SerializeObject(this));
        }
    }
}
