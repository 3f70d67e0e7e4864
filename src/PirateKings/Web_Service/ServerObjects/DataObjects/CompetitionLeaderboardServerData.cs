using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A competition's leaderboard: the prize of each position (position 0 first) and the players.
    /// </summary>
    public class CompetitionLeaderboardServerData
    {
        public List<LeaderboardPositionPrize> LeaderBoardPositionPrize;
        public List<CompetitionLeaderboardPosition> Positions;
    }
}
