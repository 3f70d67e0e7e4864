/*
 * Serves missions, addressing each target by a mission id and a target index. Target data,
 * upgrades, hits and completion reports return promises, while CompleteCurrentTarget returns
 * nothing to wait on. GetTotalCollectedPrizes gives a Dictionary keyed by PrizeType with long
 * amounts, and ClearTotalCollectedPrizes and RemoveMissionLocalData are the reset calls.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using RSG;

namespace PirateKings.Framework.Services
{
    public interface IMissionsService
    {
        int MinIslandLevelRequired { get; }
        bool HasReachedMinIslandLevel { get; }
        bool HasActiveMission { get; }
        IPromise<ActiveMissionData> GetActiveMission();
        IPromise<ActiveMissionData> GetNextActiveMissionFromServer();
        IPromise<MissionCardData> GetMissionCardData();
        IPromise<BsMissionTargetData> GetBsTargetData(string missionId, int targetIndex);
        IPromise<BuildIslandMissionTargetData> GetBuildIslandTargetData(string missionId, int targetIndex);
        IPromise<UpgradeIslandItemClientData> UpgradeIslandItem(string missionId, int targetIndex, IslandItemType itemType, int itemLevel);
        void CompleteCurrentTarget();
        /// <summary>
        /// Sends the item's hp, the bomb type and the bomb count along with the mission id and
        /// target index.
        /// </summary>
        IPromise<BsMissionItemHitResult> HitBsTargetItem(string missionId, int targetIndex, string itemId, int itemHp, BombType bombType, int bombsAmount);
        IPromise ReportMissionCompleted(string missionId);
        void RemoveMissionLocalData();
        Dictionary<PrizeType, long> GetTotalCollectedPrizes();
        void ClearTotalCollectedPrizes();
    }
}
