/*
 * Groups one pack's definition with two pending promises, one for its card data and one for its
 * rewards data. OpenPacksCommand dequeues these one at a time and waits on the card data before
 * the animation, then on the rewards.
 */
using PirateKings.Collections.Definitions;
using RSG;

namespace PirateKings.Collections.Commands.ShowPackCommands
{
    public class PackAssets
    {
        #region Properties

        public PackDefinition PackDefinition { get; private set; }

        public IPromise<CardPackData> PackDataPromise { get; private set; }

        public IPromise<CollectionsRewardsData> CollectionsRewardsData { get; private set; }

        #endregion

        #region Constructor

        public PackAssets(PackDefinition packDefinition,
            IPromise<CardPackData> packDataPromise,
            IPromise<CollectionsRewardsData> collectionsRewardsData)
        {
            PackDefinition = packDefinition;
            PackDataPromise = packDataPromise;
            CollectionsRewardsData = collectionsRewardsData;
        }

        #endregion
    }
}
