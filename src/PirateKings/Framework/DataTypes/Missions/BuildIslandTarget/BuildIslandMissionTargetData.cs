/*
 * Builds the client-side state of a build-island mission target from the server's target-data
 * response. That state covers progress toward the goal, the completion flag, cash, news, island
 * level and asset-bundle version, plus a dictionary of island items keyed by type and the summed
 * cost of all their prices. The static factory fills the inherited mission fields and these
 * properties. Then, only when the response carries data, it fills the item dictionary and the
 * total cost from the same items list. The bundle package is attached afterwards through
 * SetIslandBundlePackage or its public setter.
 */
using System.Collections.Generic;
using PirateKings.AssetBundleManagment.IslandAssetBundlePackages;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using PirateKings.Web_Service.ServerObjects.Responses;


namespace PirateKings.Framework.DataTypes.Missions.BuildIslandTarget
{
    public class BuildIslandMissionTargetData : MissionTargetDataBase
    {
        #region Consructor

        public BuildIslandMissionTargetData()
        {
        }

        #endregion

        #region API

        /// <summary>
        /// Target goal
        /// </summary>
        public int GoalValue { get; private set; }

        /// <summary>
        /// Current progress toward goal
        /// </summary>
        public int CurrentProgressValue { get; private set; }

        public long TotalItemsCost { get; private set; }

        public NewsItem[] News { get; private set; }

        public long PlayerCash { get; private set; }

        public bool IsTargetCompleted { get; private set; }

        public int IslandLevel { get; set; }

        public int AssetBundleVersion { get; private set; }

        public IslandBundlePackage IslandBundlePackage { get; set; }

        public static BuildIslandMissionTargetData CreateFromServerData( string missionId, int targetIndex, GetIslandTargetDataResponse response )
        {
            // Every field drawn from response.Data falls back to 0, an empty string, false or null
            // when Data is missing, so a response without data still yields an object with default
            // values. Progress and goal also fall back to 0 when only TargetProgression is
            // missing.
            var data = new BuildIslandMissionTargetData
            {
                MissionId             = missionId,
                TargetIndex           = targetIndex,
                News                  = response.News,
                PlayerCash            = response.Cash,
                EconomyId             = response.Data != null ? response.Data.TargetEconomyId : 0,
                EconomyName           = response.Data != null ? response.Data.TargetEconomyName : string.Empty,
                CurrentProgressValue  = response.Data != null && response.Data.TargetProgression != null
                                            ? response.Data.TargetProgression.CurrentAmount
                                            : 0,
                GoalValue             = response.Data != null && response.Data.TargetProgression != null
                                            ? response.Data.TargetProgression.GoalAmount
                                            : 0,
                TargetDescriptionData = response.Data != null
                                      ? MissionTargetDescriptionData.CreateFromServerData ( response.Data.TargetDescription )
                                      : null,
                IsTargetCompleted     = response.Data != null && response.Data.IsTargetCompleted,
                IslandLevel           = response.Data != null
                                            ? response.Data.IslandData.IslandLevel
                                            : 0,
                AssetBundleVersion = response.Data != null
                                         ? response.Data.IslandData.AssetBundleVersion
                                         : 0
            };

            // Items and cost are filled only when data exists; otherwise IslandItems stays an
            // empty dictionary and TotalItemsCost stays 0.
            if ( response.Data != null )
            {
                data.SetIslandItemsProperty         ( response.Data.IslandData.ItemsState );
                data.SetTotalIslandItemsCost        ( response.Data.IslandData.ItemsState );
            }

            return data;
        }

        public void SetIslandBundlePackage( IslandBundlePackage islandBundlePackage )
        {
            IslandBundlePackage = islandBundlePackage;
        }

        /// <summary>
        /// Returns the same dictionary instance this object holds, so changes made through it by
        /// one caller are seen by every other reader.
        /// </summary>
        public Dictionary<IslandItemType, IslandItemData> IslandItems { get { return _islandItems; } }

        #endregion

        #region Data members

        readonly Dictionary<IslandItemType, IslandItemData> _islandItems = new Dictionary<IslandItemType, IslandItemData>();

        #endregion

        #region Helpers

        void SetIslandItemsProperty( List<MissionIslandItemServerData> islandItems )
        {
            foreach( var serverIslandItem in islandItems )
            {
                // When the list repeats an item type, the first entry wins and later ones are
                // skipped, so the dictionary holds at most one item per type.
                if ( !_islandItems.ContainsKey( serverIslandItem.ItemType ) )
                {
                    var islandItem = new IslandItemData( serverIslandItem.ItemType, serverIslandItem.ItemStatus,
                                                         serverIslandItem.ItemLevel, serverIslandItem.ItemPrices.ToArray() );
                    _islandItems[ serverIslandItem.ItemType ] = islandItem;
                }
            }
        }

        void SetTotalIslandItemsCost( List<MissionIslandItemServerData> islandItems )
        {
            // The reset makes the total reflect only this list. The sum runs over every price of
            // every item, including entries whose type the dictionary skipped, and is kept in a
            // long; for example prices [100, 200] and [50] give 350.
            TotalItemsCost = 0;

            foreach( var islandItemData in islandItems )
            {
                foreach( var price in islandItemData.ItemPrices )
                {
                    TotalItemsCost += price;
                }
            }
        }

        #endregion
    }
}
