/*
 * Turns the server's reply to an item upgrade request into the values the client needs afterwards.
 * These are the new cash balance, item level, progress toward the goal, whether the target and the
 * whole mission are complete, a not-enough-cash flag and news. All setters are private, so the
 * static factory is the only way to fill the properties.
 */
using PirateKings.Web_Service.ServerObjects.Responses;


namespace PirateKings.Framework.DataTypes.Missions.BuildIslandTarget
{
    public class UpgradeIslandItemClientData
    {
        #region Constructor

        public UpgradeIslandItemClientData()
        {
        }

        #endregion

        #region API

        #region Properties

        public string MissionId { get; private set; }

        public int TargetIndex { get; private set; }

        public long UpdatedCashBalance { get; private set; }

        public int ItemLevel { get; private set; }

        public bool IsTargetCompleted { get; private set; }

        public bool IsMissionCompleted { get; private set; }

        public IslandItemType ItemType { get; private set; }

        public bool NotEnoughCash { get; private set; }

        public int CurrentProgressValue { get; private set; }

        public int GoalValue { get; private set; }

        public NewsItem[] News { get; private set; }

        #endregion

        public static UpgradeIslandItemClientData CreateFromServerData( string missionId, int targetIndex, bool isLastTarget,
                                                                        IslandItemType itemType, UpgradeIslandItemResponse response )
        {
            // Computed once because it feeds both IsTargetCompleted and IsMissionCompleted;
            // without data it is false.
            var isTargetCompleted = response.Data != null && response.Data.IsTargetCompleted;

            // IsMissionCompleted is true only when this target completed and the caller passed
            // isLastTarget as true. NotEnoughCash reads ErrorCode whether or not Data is present.
            // The cash balance is taken only when Data exists and is 0 otherwise. ItemType echoes
            // the caller's argument rather than anything in the response.
            var data = new UpgradeIslandItemClientData
            {
                MissionId              = missionId,
                TargetIndex            = targetIndex,
                UpdatedCashBalance     = response.Data != null ? response.Cash : 0L,
                ItemLevel              = response.Data != null ? response.Data.ItemLevel : 0,
                IsTargetCompleted      = isTargetCompleted,
                IsMissionCompleted     = isTargetCompleted && isLastTarget,
                ItemType               = itemType,
                NotEnoughCash          = response.ErrorCode == ErrorCodeType.NotEnoughCash,
                CurrentProgressValue   = response.Data != null && response.Data.TargetProgression != null
                                             ? response.Data.TargetProgression.CurrentAmount
                                             : 0,
                GoalValue              = response.Data != null && response.Data.TargetProgression != null
                                             ? response.Data.TargetProgression.GoalAmount
                                             : 0,
                News                   = response.News
            };

            return data;
        }

        #endregion
    }
}
