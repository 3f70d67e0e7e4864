using PirateKings.Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.Competitions
{
    /// <summary>
    /// The server's reply with the active competition's leaderboard.
    /// </summary>
    public class CompetitionLeaderboard : BaseServerResponse
    {
        public CompetitionLeaderboardServerData Leaderboard;
    }
}
