using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A chest the player gets on reaching Score in the race.
    /// </summary>
    public class RaceMilestoneChestServerData
    {
        public int Score;
        public List<CompetitionValuableGift> Prizes;
    }
}
