/*
 * Records a mini-game's end for analytics under type MGPUF and name Generic, keeping success and
 * fail counts, options offered, the multiplier used and the prize.
 */
using System.Collections.Generic;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public class MiniGamePickUntilFailEndData : MiniGameEndData
    {
        /// <summary>
        /// multiplierUsed comes first here, though the properties list it after the counts, so
        /// callers must follow this argument order.
        /// </summary>
        public MiniGamePickUntilFailEndData(int multiplierUsed, int success, int fails, int totalOptions, IDictionary<string, long> prize)
            : base(AnalyticsMiniGameType.MGPUF, AnalyticsMiniGameName.Generic)
        {
            Success = success;
            Fails = fails;
            TotalOptions = totalOptions;
            MultiplierUsed = multiplierUsed;
            Prize = prize;
        }

        public int Success { get; private set; }
        public int Fails { get; private set; }
        public int TotalOptions { get; private set; }
        public int MultiplierUsed { get; private set; }
        public IDictionary<string, long> Prize { get; private set; }
    }
}
