using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Race;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One bet of the race wheel: its cost and the miles each slot of its reel wins.
    /// </summary>
    public class RaceBetWheelServerData
    {
        public long BetAmount;
        public List<RaceReelSlotData> Slots;
    }
}
