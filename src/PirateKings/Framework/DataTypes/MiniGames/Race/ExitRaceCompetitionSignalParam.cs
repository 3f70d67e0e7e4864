/*
 * Carries settable values describing a race competition exit: whether to handle race end, whether
 * on login flow, player rank, trigger type and grand prize information for analytics.
 */
using PirateKings.Framework.DataTypes.Race;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.MiniGames.Race
{
    public class ExitRaceCompetitionSignalParam
    {
        public ExitRaceCompetitionSignalParam()
        {
            
        }

        public bool ShouldHandleRaceEnd { get; set; }
        public bool IsOnLoginFlow { get; set; }
        public int PlayerRank { get; set; }
        public RaceTriggerType RaceTriggerType { get; set; }
        public CompetitionGiftInformation GrandPrizeDataForAnalytics { get; set; }
    }
}
