/*
 * Builds the client view of a race competition from its server data. It copies the default bet
 * wheel index and reuses the server's milestone chest and bet wheel list instances as they are.
 * The grand prize is the gift list of the leaderboard's first position.
 */
using System.Collections.Generic;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using Web_Service.ServerObjects.DataObjects;
using MideRel.Extensions;

namespace PirateKings.Framework.DataTypes.Competitions
{
    public class CompetitionRaceClientData
    {
        public CompetitionRaceClientData()
        {
        }

        public int DefaultBetWheelIndex { get; private set; }

        public List<CompetitionValuableGift> GrandPrize { get; private set; }

        public List<RaceMilestoneChestServerData> MilestoneChests { get; private set; }

        public List<RaceBetWheelServerData> BetWheels { get; private set; }

        public static CompetitionRaceClientData CreateFromServerData(CompetitionRaceServerData serverData)
        {
            var clientData = new CompetitionRaceClientData
            {
                DefaultBetWheelIndex = serverData.DefaultBetWheelIndex,
                GrandPrize = GetGrandPrize(serverData.Leaderboard),
                MilestoneChests = serverData.MilestoneChests,
                BetWheels = serverData.BetWheels
            };

            return clientData;
        }

        /// <summary>
        /// Returns an empty list rather than null when the leaderboard, its position prize list,
        /// the first entry or that entry's gift list is null, or when a list is empty. Otherwise it
        /// returns the server's own list instance, not a copy.
        /// </summary>
        private static List<CompetitionValuableGift> GetGrandPrize(CompetitionLeaderboardServerData leaderboard)
        {
            var valuableGifts = new List<CompetitionValuableGift>();

            if (leaderboard == null)
            {
                return valuableGifts;
            }

            if (leaderboard.LeaderBoardPositionPrize.IsNullOrEmpty())
            {
                return valuableGifts;
            }

            // Index 0 is treated as the top position, whose prizes count as the grand prize.
            var firstLeaderBoardPosition = leaderboard.LeaderBoardPositionPrize[0];

            if (firstLeaderBoardPosition == null)
            {
                return valuableGifts;
            }
            
            if (firstLeaderBoardPosition.GiftValuablesAmount.IsNullOrEmpty())
            {
                return valuableGifts;
            }

            valuableGifts = firstLeaderBoardPosition.GiftValuablesAmount;

            return valuableGifts;
        }
    }
}
