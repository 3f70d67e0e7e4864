using System.Collections.Generic;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// The prize of one leaderboard position; a challenge's tiers are a list of these.
    /// </summary>
    public class LeaderboardPositionPrize
    {
        public List<CompetitionValuableGift> GiftValuablesAmount;
    }
}
