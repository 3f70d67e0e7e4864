/*
 * Converts a race sync response into the player's score and a list of race players.
 * CompetitionUtils builds the list from the positions and that score, the same way as for spin
 * results.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Framework.DataTypes.Race;

namespace PirateKings.Framework.DataTypes.Competitions
{
    public class CompetitionRaceSyncResult
    {
        public CompetitionRaceSyncResult()
        {
        }

        public int PlayerScore { get; private set; }

        public List<RacePlayerData> RacePlayers { get; private set; }

        public static CompetitionRaceSyncResult CreateFromServerResponse(RaceCompetitionSyncResponse response)
        {
            var competitionRaceSyncResult = new CompetitionRaceSyncResult
            {
                PlayerScore = response.PlayerScore,
                RacePlayers = CompetitionUtils.GetRaceCompetitionPlayersData(response.Positions, response.PlayerScore)
            };
            
            return competitionRaceSyncResult;
        }
    }
}
