using System.Collections.Generic;

namespace PirateKings.Framework.DataTypes.MiniGames.PickUntilFail
{
    /// <summary>
    /// A pick-until-fail game as the server deals it: what each pick reveals, in the order the eggs
    /// are opened. The game is over at the first fail or when every pick is open; the cash of the
    /// picks made is the prize.
    /// </summary>
    public class MiniGamePickUntilFailData
    {
        public MiniGamePickUntilFailClickResultData[] Picks;

        public int PicksCount { get; private set; }

        public bool IsGameOver
        {
            get { return PicksCount == Picks.Length || (PicksCount > 0 && Picks[PicksCount - 1].IsFail); }
        }

        public long WonCash
        {
            get
            {
                long cash = 0;
                for (int i = 0; i < PicksCount; i++)
                {
                    if (!Picks[i].IsFail)
                    {
                        cash += Picks[i].Result;
                    }
                }
                return cash;
            }
        }

        public MiniGamePickUntilFailClickResultData PickNext()
        {
            return Picks[PicksCount++];
        }

        /// <summary>
        /// What the eggs left closed would have shown, in order.
        /// </summary>
        public List<MiniGamePickUntilFailClickResultData> GetUnpickedResults()
        {
            var results = new List<MiniGamePickUntilFailClickResultData>();
            for (int i = PicksCount; i < Picks.Length; i++)
            {
                results.Add(Picks[i]);
            }
            return results;
        }
    }
}
