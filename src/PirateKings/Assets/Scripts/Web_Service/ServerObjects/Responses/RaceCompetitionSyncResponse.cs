using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The race's standings, the player's score and the time left, between spins.
    /// </summary>
    public class RaceCompetitionSyncResponse : BaseServerResponse
    {
        public int PlayerScore;
        public long RemainingTimeInSec;
        public List<CompetitionLeaderboardPosition> Positions;
    }
}
