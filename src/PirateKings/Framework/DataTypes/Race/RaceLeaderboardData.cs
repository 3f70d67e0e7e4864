using System.Collections.Generic;

namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// The race leaderboard as it opens: the ranked players, the local player's score and the
    /// score that enters the race.
    /// </summary>
    public class RaceLeaderboardData
    {
        public List<RacePlayerData> Players { get; set; }
        public int PlayerScore { get; set; }
        public int MinimumEntryScore { get; set; }
    }
}
