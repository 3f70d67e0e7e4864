/*
 * Records the end of the ThreeChests mini-game for analytics, passing its fixed type and name to
 * MiniGameEndData and keeping the prize won, the prize not received and the option count.
 */
using System.Collections.Generic;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public class Mgap3ChestEndData : MiniGameEndData
    {
        /// <summary>
        /// totalOptions defaults to 3, and both dictionaries are stored by reference.
        /// </summary>
        public Mgap3ChestEndData(IDictionary<string, long> prize, IDictionary<string, long> prizeNotReceived, int totalOptions = 3)
            : base(AnalyticsMiniGameType.MGAP, AnalyticsMiniGameName.ThreeChests)
        {
            Prize = prize;
            PrizeNotReceived = prizeNotReceived;
            TotalOptions = totalOptions;
        }

        public IDictionary<string, long> Prize { get; private set; }
        public IDictionary<string, long> PrizeNotReceived { get; private set; }
        public int TotalOptions { get; private set; }
    }
}
