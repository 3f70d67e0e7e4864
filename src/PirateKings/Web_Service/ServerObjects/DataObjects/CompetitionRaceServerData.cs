using System.Collections.Generic;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The race's own setup: the score that enters the race, the bet wheels (the default one
    /// first selected), the milestone chests and the leaderboard with its prizes.
    /// </summary>
    public class CompetitionRaceServerData
    {
        public int DefaultBetWheelIndex;
        public long MinimumEntryScore;
        public CompetitionLeaderboardServerData Leaderboard;
        public List<RaceMilestoneChestServerData> MilestoneChests;
        public List<RaceBetWheelServerData> BetWheels;
    }
}
