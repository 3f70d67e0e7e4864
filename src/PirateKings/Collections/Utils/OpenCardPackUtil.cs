using System.Collections.Generic;
using MideRel;
using PirateKings.Collections.Commands;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Signals;

namespace PirateKings.Collections.Utils
{
    /// <summary>
    /// For code outside the collections contexts that has just handed packs to the collections
    /// service (a claimed quest, a claimed gift): opens the waiting packs, if there are any.
    /// </summary>
    public static class OpenCardPackUtil
    {
        public static void TryPlayShowCardPackFx()
        {
            ICollectionsService collectionsService = JellyServiceLocator.CollectionsService;
            if (collectionsService == null)
            {
                return;
            }

            List<PackDefinition> packs = collectionsService.GetUnclaimedPacks();
            if (packs.Count == 0)
            {
                return;
            }

            IPackAssetsGetter packAssetsGetter = JellyServiceLocator.GameplayContext.GetInstance<IPackAssetsGetter>();
            ShowPackSignalData showPackSignalData = new ShowPackSignalData(packAssetsGetter.GetPacksAssetsQueue(packs));
            JellyServiceLocator.GameplayContext.GetInstance<ShowPacksSignal>().Dispatch(showPackSignalData);
        }
    }
}
