using System;
using PirateKings.Collections.Types;

namespace PirateKings.Collections.Definitions
{
    /// <summary>
    /// The prize for completing a set or an album; Id is that set's or album's id.
    /// </summary>
    [Serializable]
    public class CompletionPrizeDefinition
    {
        public string Id;
        public PrizeStateType State;
        public int Spins;
    }
}
