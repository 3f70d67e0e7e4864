using System.Collections.Generic;

namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// A milestone of the race: the score that reaches it and the chest it gives.
    /// </summary>
    public class RaceMilestoneData
    {
        public int Score { get; set; }
        public List<RaceValuableGift> Prizes { get; set; }
    }
}
