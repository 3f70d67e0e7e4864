/*
 * Builds a PackAssets for each unclaimed pack, in list order. Each one holds the pack's definition
 * and two promises: one for the pack's card data and one for its prize data. The loads begin while
 * the queue is built, so callers get promises that may still be pending. Both promises are wrapped
 * in Promise.Resolved().Then. An exception thrown while starting the loads therefore rejects that
 * pack's promise instead of escaping GetPacksAssetsQueue.
 */
using System.Collections.Generic;
using System.Linq;
using PirateKings.Collections.AssetBundles;
using PirateKings.Collections.AssetProvider;
using PirateKings.Collections.Commands.ShowPackCommands;
using PirateKings.Collections.Data;
using PirateKings.Collections.Definitions;
using RSG;
using UnityEngine;

namespace PirateKings.Collections.Commands
{
    /// <summary>
    /// Starts loading the art of each pack and of the cards in it, and of the set and album prizes
    /// the pack completes. Each pack's promises settle on their own, so one pack can fail while the
    /// others show.
    /// </summary>
    public class PackAssetsGetter : IPackAssetsGetter
    {
        [Inject]
        public IAlbumsAssetProvider AlbumsAssetProvider { get; set; }

        [Inject]
        public ICollectionsService CollectionsService { get; set; }

        public Queue<PackAssets> GetPacksAssetsQueue(List<PackDefinition> unclaimedPacks)
        {
            Queue<PackAssets> packsAssets = new Queue<PackAssets>();
            foreach (PackDefinition pack in unclaimedPacks)
            {
                packsAssets.Enqueue(new PackAssets(pack, GetCardPackData(pack), GetCollectionsRewardsData(pack)));
            }
            return packsAssets;
        }

        private IPromise<CardPackData> GetCardPackData(PackDefinition pack)
        {
            // The trigger text is read now, when the queue is built, and every pack in this call
            // shares it.
            TriggerTextData triggerTextData = CollectionsService.LastTriggerTextData;
            List<CardData> cards = pack.Cards
                .Select(card => new CardData(card.IsNew, card.Amount > 1, card.Amount, card.Rarity, card.CardType)).ToList();
            // Set by the pack texture load and read only once all loads have resolved.
            Texture packTexture = null;

            return Promise.Resolved().Then(() =>
            {
                List<IPromise> loads = new List<IPromise>();
                loads.Add(AlbumsAssetProvider.GetCardPackAssets(new AssetBundleData(pack.PackId, pack.BundleVersion))
                    .Then(packAssets =>
                    {
                        packTexture = packAssets.PackTexture;
                        return Promise.Resolved();
                    }));
                // cards was built from pack.Cards in the same order, so index i pairs each
                // definition with its own CardData.
                for (int i = 0; i < cards.Count; i++)
                {
                    loads.Add(FillCardData(pack.Cards[i], cards[i]));
                }
                // Promise.All rejects if any one load does, so the pack's card data fails as a
                // whole.
                return Promise.All(loads)
                    .Then(() => Promise<CardPackData>.Resolved(new CardPackData(triggerTextData, cards, packTexture)));
            });
        }

        private IPromise FillCardData(CardDefinition card, CardData cardData)
        {
            // The icon and card back both come from the general bundle of the card's album. The
            // card's art comes from its own bundle, named by card id and version. The three loads
            // run side by side.
            AssetBundleData generalBundleData = CollectionsService.GetAlbumGeneralAssetBundleById(card.AlbumId);
            return Promise.All(
                AlbumsAssetProvider.GetCardSetsIconAssets(card.AlbumId, generalBundleData).Then(icons =>
                {
                    cardData.IconTexture = icons.GetCardSetIconAssetByCardSetId(card.CardSetId).IconTexture;
                    return Promise.Resolved();
                }),
                AlbumsAssetProvider.GetAlbumGeneralAssets(card.AlbumId, generalBundleData).Then(generalAssets =>
                {
                    cardData.CardBackTexture = generalAssets.CardBackTexture;
                    return Promise.Resolved();
                }),
                AlbumsAssetProvider.GetCardAsset(card.AlbumId, new AssetBundleData(card.CardId, card.BundleVersion)).Then(cardAsset =>
                {
                    cardData.CardTexture = cardAsset.CardTexture;
                    return Promise.Resolved();
                }));
        }

        /// <summary>
        /// The prizes' art is that of the album of the pack's cards; a pack without prizes needs none.
        /// </summary>
        private IPromise<CollectionsRewardsData> GetCollectionsRewardsData(PackDefinition pack)
        {
            // Without prizes, the data still resolves, with null icon and album assets.
            if (!pack.HasPrizes())
            {
                return Promise<CollectionsRewardsData>.Resolved(
                    new CollectionsRewardsData(null, null, pack.SetsCompletionPrizes, pack.AlbumsCompletionPrizes));
            }

            // The album is taken from the pack's first card only.
            string albumId = pack.Cards[0].AlbumId;
            CardSetsIconAsset cardSetsIconAsset = null;
            return Promise.Resolved().Then(() =>
                AlbumsAssetProvider.GetCardSetsIconAssets(albumId, CollectionsService.GetAlbumGeneralAssetBundleById(albumId))
                    .Then(icons =>
                    {
                        // The icons are kept in a captured local because the next step receives
                        // only the album assets. The two loads run one after the other.
                        cardSetsIconAsset = icons;
                        return AlbumsAssetProvider.GetAlbumAssets(CollectionsService.GetAlbumAssetBundleById(albumId));
                    })
                    .Then(albumAssets => Promise<CollectionsRewardsData>.Resolved(new CollectionsRewardsData(cardSetsIconAsset, albumAssets,
                        pack.SetsCompletionPrizes, pack.AlbumsCompletionPrizes))));
        }
    }
}
