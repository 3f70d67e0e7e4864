using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The race wheel's slot for the bet, with the player's score, the race's standings and time
    /// left.
    /// </summary>
    public class RaceCompetitionBetResponse : BaseServerResponse
    {
        public int WinSlotId;
        public int PlayerScore;
        public long RemainingTimeInSec;
        public List<CompetitionLeaderboardPosition> Positions;
    }
}
