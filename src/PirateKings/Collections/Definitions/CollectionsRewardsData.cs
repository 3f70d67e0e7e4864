using System.Collections.Generic;
using PirateKings.Collections.AssetBundles;

namespace PirateKings.Collections.Definitions
{
    /// <summary>
    /// What the set and album complete animations show: the prizes, and the set icons and album art
    /// to show them with (null when the art could not be loaded).
    /// </summary>
    public class CollectionsRewardsData
    {
        public CollectionsRewardsData(CardSetsIconAsset cardSetsIconAsset, AlbumAssets albumAssets,
            List<CompletionPrizeDefinition> setsCompletionPrizes, List<CompletionPrizeDefinition> albumsCompletionPrizes)
        {
            CardSetsIconAsset = cardSetsIconAsset;
            AlbumAssets = albumAssets;
            SetsCompletionPrizes = setsCompletionPrizes ?? new List<CompletionPrizeDefinition>();
            AlbumsCompletionPrizes = albumsCompletionPrizes ?? new List<CompletionPrizeDefinition>();
        }

        public CardSetsIconAsset CardSetsIconAsset { get; private set; }
        public AlbumAssets AlbumAssets { get; private set; }
        public List<CompletionPrizeDefinition> SetsCompletionPrizes { get; private set; }
        public List<CompletionPrizeDefinition> AlbumsCompletionPrizes { get; private set; }
    }
}
