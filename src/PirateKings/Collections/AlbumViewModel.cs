using System.Collections.Generic;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Types;

namespace PirateKings.Collections
{
    /// <summary>
    /// An album as the album scene shows it: its sets, in order, and the state of its completion
    /// prize.
    /// </summary>
    public class AlbumViewModel
    {
        public AlbumViewModel(AlbumDefinition albumDefinition, List<CardSetViewModel> cardSets)
        {
            AlbumId = albumDefinition.AlbumId;
            CardSets = cardSets;
            PrizeState = albumDefinition.AlbumCompletionPrize.State;
        }

        public string AlbumId { get; private set; }
        public List<CardSetViewModel> CardSets { get; private set; }
        public PrizeStateType PrizeState { get; private set; }

        public void UpdatePrizeState(PrizeStateType prizeState)
        {
            PrizeState = prizeState;
        }
    }
}
