/*
 * Plain settable container handed to the race scene: balance, entry threshold, score, remaining
 * time, bet wheels, milestones, grand prize, ranked players, the popup trigger that opened it, and
 * whether it opens during login. It holds no logic; whoever builds it fills each property.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Race;

namespace PirateKings.Framework.DataTypes.MiniGames.Race
{
    /// <summary>
    /// Everything the race scene opens with, gathered before the scene loads.
    /// </summary>
    public class RaceInitData
    {
        public long PlayerCashBalance { get; set; }
        public long MinimumEntryScore { get; set; }
        public int PlayerScore { get; set; }
        public long RemainingTimeInSec { get; set; }
        public RaceBetData BetData { get; set; }
        public List<RaceMilestoneData> Milestones { get; set; }
        public List<RaceValuableGift> GrandPrize { get; set; }
        public List<RacePlayerData> Players { get; set; }
        public PopupTrigger Trigger { get; set; }
        public bool IsOnLoginFlow { get; set; }
    }
}
