/*
 * Converts a race bet response into the winning slot, the player's score and a list of race
 * players. CompetitionUtils builds that list from the response positions and the same player
 * score.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Framework.DataTypes.Race;

namespace PirateKings.Framework.DataTypes.Competitions
{
    public class CompetitionRaceSpinResult
    {
        public CompetitionRaceSpinResult()
        {
        }
        
        public int WinSlotId { get; private set; }

        public int PlayerScore { get; private set; }

        public List<RacePlayerData> RacePlayers { get; private set; }

        /// <summary>
        /// The response must be non-null, because its fields are read without a check.
        /// </summary>
        public static CompetitionRaceSpinResult CreateFromServerResponse(RaceCompetitionBetResponse response)
        {
            var competitionRaceSpinResult = new CompetitionRaceSpinResult
            {
                WinSlotId = response.WinSlotId,
                PlayerScore = response.PlayerScore,
                RacePlayers = CompetitionUtils.GetRaceCompetitionPlayersData(response.Positions, response.PlayerScore)
            };
            
            return competitionRaceSpinResult;
        }
    }
}
