using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.ScriptableObjectTypes;
using PirateKings.Framework.Services.Timers;
using RSG;
using MideRel;
using strange.extensions.injector.api;
namespace PirateKings.Framework.Services
{
    public class MockMissionsService : IMissionsService, IDisposable
    {
        /// <summary>
        /// Format template: the placeholder is filled with the bomb-strike map type name to pick
        /// the remote target file.
        /// </summary>
        private const string MISSION_TARGET_MOCK_DATA_ADDRESS = "https://dynamic-content.example/DEV_Missions/{0}.json";
        private ActiveMissionData _activeMissionData;
        private MissionCardData _missionCardData;
        private BsMissionTargetData _bombStrikeTargetData;
        private IPromise<MissionVisualData> _getMissionVisualDataPromise;

        #region Injections

        [Inject] public CKMClient CkmClient { get; set; }
        [Inject] public ITimersService TimersService { get; set; }
        [Inject] public MissionTimerEndedSignal MissionTimerEndedSignal { get; set; }
        [Inject] public IWheelScreenActionsQueue WheelScreenActionsQueue { get; set; }

        #endregion

        public bool HasActiveMission => _activeMissionData != null;
        public bool HasMissionCardData => _missionCardData != null;

        public int MinIslandLevelRequired => 3;
        public IPromise ReportMissionCompleted(string missionId)
        {
            return Promise.Resolved();
        }
        public void RemoveMissionLocalData()
        {
            if (!HasMissionCardData) return;
            
            _missionCardData.RemoveMissionCardLocalData();
        }

        public bool HasReachedMinIslandLevel
        {
            get
            {
                var islandImage = CkmClient.LatestPlayerIslandImage;
                var hasMinLevel = islandImage != null && islandImage.Level >= MinIslandLevelRequired;
                return hasMinLevel;
            }
        }

        /// <summary>
        /// Falls back to 0 bombs when the login response carries no variables.
        /// </summary>
        private int MaxBombsAmount => !LoginResponseContainer.HasVariables ? 0 : LoginResponseContainer.LoginResponse.Variables.bomb_cap;

        /// <summary>
        /// Rejects below the island level threshold. Otherwise it returns a clone of the cached
        /// mission, creating and caching one only when none exists yet.
        /// </summary>
        public IPromise<ActiveMissionData> GetActiveMission()
        {
            if (!HasReachedMinIslandLevel)
                return Promise<ActiveMissionData>.Rejected(new Exception("Invalid client request - min island level not reached"));
            
            if (HasActiveMission)
            {
                var activeMissionData = _activeMissionData.Clone();
                return Promise<ActiveMissionData>.Resolved(activeMissionData);
            }

            CreateActiveMissionData();
            return Promise<ActiveMissionData>.Resolved(_activeMissionData.Clone());
        }

        /// <summary>
        /// Unlike GetActiveMission, this always replaces the cached mission, even when one already
        /// exists.
        /// </summary>
        public IPromise<ActiveMissionData> GetNextActiveMissionFromServer()
        {
            if (!HasReachedMinIslandLevel)
                return Promise<ActiveMissionData>.Rejected(new Exception("Invalid client request - min island level not reached"));
            
            // The old mission's timer is disposed before the field is overwritten, because after
            // that nothing here keeps a reference to it.
            if (HasActiveMission)
                _activeMissionData.DisposeOfTimer();
            
            CreateActiveMissionData();
            
            return Promise<ActiveMissionData>.Resolved(_activeMissionData.Clone());
        }

        /// <summary>
        /// The cached card is reused only while its id matches the active mission's id. Otherwise
        /// the card is rebuilt from the mock data for the current mission.
        /// </summary>
        public IPromise<MissionCardData> GetMissionCardData()
        {
            if (HasMissionCardData)
            {
                var isNewMission = _activeMissionData.MissionId != _missionCardData.MissionId;
                if (!isNewMission)
                    return Promise<MissionCardData>.Resolved(_missionCardData.Clone());
            }

            // GetActiveMission may create the mission first. The callback reads the field rather
            // than its argument, but both carry the same mission id because the argument is a
            // clone of that field.
            return GetActiveMission().Then(activeMissionData =>
            {
                _missionCardData = MissionCardData.CreateMissionCardDataFromMock(_activeMissionData.MissionId, BaseDataEditingScriptableObject<MissionMockData>.Instance);
                return Promise<MissionCardData>.Resolved(_missionCardData.Clone());
            });
        }
        
        /// <summary>
        /// Resolves asynchronously through a coroutine, because the target may have to be
        /// downloaded first.
        /// </summary>
        public IPromise<BsMissionTargetData> GetBsTargetData(string missionId, int targetIndex)
        {
            var promise = new Promise<BsMissionTargetData>();
            JellyServiceLocator.CoroutineService.StartCoroutine(LoadBsTargetMockData(missionId, targetIndex, promise));
            return promise;
        }

        public IPromise<BuildIslandMissionTargetData> GetBuildIslandTargetData(string missionId, int targetIndex)
        {
            return Promise<BuildIslandMissionTargetData>.Rejected(new NotSupportedException("Build island targets are not supported by the mock missions service"));
        }

        public IPromise<UpgradeIslandItemClientData> UpgradeIslandItem(string missionId, int targetIndex, IslandItemType itemType, int itemLevel)
        {
            return Promise<UpgradeIslandItemClientData>.Rejected(new NotSupportedException("Build island targets are not supported by the mock missions service"));
        }

        /// <summary>
        /// Relies on _bombStrikeTargetData having been loaded by GetBsTargetData. The new HP comes
        /// from the caller's itemHp, not the stored value. For example, itemHp 100 and a bomb
        /// dealing 40 damage leaves 60. Only a hit that brings the item to zero or below counts one
        /// step of target progress.
        /// </summary>
        public IPromise<BsMissionItemHitResult> HitBsTargetItem(string missionId, int targetIndex, string itemId, int itemHp, BombType bombType, int bombsAmount)
        {
            var item = _bombStrikeTargetData.ItemsData.FirstOrDefault(itemData => itemData.Id == itemId);
            if (item == null) return Promise<BsMissionItemHitResult>.Rejected(new Exception("Item not found"));
            
            var newItemHp = itemHp - _bombStrikeTargetData.GetBombDamagePoints(bombType);
            item.UpdateCurrentHp(newItemHp);
            if (item.CurrentHp <= 0)
            {
                var currentProgress = _bombStrikeTargetData.TargetProgression.CurrentValue;
                _bombStrikeTargetData.TargetProgression.UpdateCurrentProgress(currentProgress + 1);
            }

            // Each hit spends one bomb of the given type. For example, 5 bombs become 4 locally,
            // and a delta of -1 is sent to the bomb-strike service.
            var newBombsAmount = bombsAmount - 1;
            _bombStrikeTargetData.BombsBalanceData.SetBombsBalance(bombType, newBombsAmount);
            SyncBombStrikeBombsBalance(bombType, -1);
            
            // Every hit reports the same fixed prize list, whatever item was hit.
            var wonPrizes = new List<BombStrikePrizeData>()
            {
                new BombStrikePrizeData(PrizeType.Cash, 1000000),
                new BombStrikePrizeData(PrizeType.Spins, 50)
            };
            var targetProgression = _bombStrikeTargetData.TargetProgression;
            var targetCompletionRatio = targetProgression.CurrentValue / targetProgression.GoalValue;
            // The target counts as hit only when the progress ratio equals exactly 1. Completing
            // it then advances the mission card to its next target.
            var isTargetHit = targetCompletionRatio == 1;
            var itemHitResult = BsMissionItemHitResult.CreateFromMockData(item.CurrentHp, wonPrizes, _bombStrikeTargetData.BombsBalanceData, targetProgression, isTargetHit, IsLastTarget(targetIndex));
            
            if (isTargetHit)
                CompleteCurrentTarget();
            
            return Promise<BsMissionItemHitResult>.Resolved(itemHitResult);
        }

        /// <summary>
        /// Releases the active mission's timer. There is nothing to release when no mission was
        /// ever created.
        /// </summary>
        public void Dispose()
        {
            if (HasActiveMission)
                _activeMissionData.DisposeOfTimer();
        }

        public void CompleteCurrentTarget()
        {
            if (!HasMissionCardData) return;
            
            _missionCardData.AdvanceCurrentTargetState();
        }

        public Dictionary<PrizeType, long> GetTotalCollectedPrizes()
        {
            // Returns null, not an empty dictionary, when no mission card has been built.
            if (!HasMissionCardData) return null;
            
            return _missionCardData.GetTotalCollectedPrizes();
        }
        public void ClearTotalCollectedPrizes()
        {
            if (!HasMissionCardData) return;
            
            _missionCardData.ClearCollectedPrizes();
        }

        /// <summary>
        /// A positive remaining time starts a timer whose end dispatches MissionTimerEndedSignal.
        /// Zero or a negative value instead queues the timer-ended screen action at once. For
        /// example, RemainingTimeInSeconds of 0 queues the action and creates no timer.
        /// </summary>
        private void CreateActiveMissionData()
        {
            _activeMissionData = ActiveMissionData.CreateActiveMissionDataFromMock(BaseDataEditingScriptableObject<MissionMockData>.Instance);
            var timeToEnd = BaseDataEditingScriptableObject<MissionMockData>.Instance.RemainingTimeInSeconds;
            if (timeToEnd > 0)
            {
                var missionTimerObject = TimersService.RunTimerFor((ulong) timeToEnd);
                _activeMissionData.SetMissionTimer(missionTimerObject, OnTimerEnded);
            }
            else
                WheelScreenActionsQueue.QueueAction(ScreenActionType.MissionTimerEnded);
        }

        private bool IsLastTarget(int targetIndex)
        {
            if (!HasMissionCardData) return false;

            return _missionCardData.IsLastTarget(targetIndex);
        }
        
        private void OnTimerEnded()
        {
            MissionTimerEndedSignal.Dispatch();
        }
        
        /// <summary>
        /// The local mock is built first so that it can serve as the fallback on every path. If
        /// remote loading is off, it resolves immediately with that mock.
        /// </summary>
        private IEnumerator LoadBsTargetMockData(string missionId, int targetIndex, Promise<BsMissionTargetData> promise)
        {
            var bsTargetMockData = BsMissionTargetData.CreateFromMockData(missionId, targetIndex, MaxBombsAmount, BaseDataEditingScriptableObject<MissionMockData>.Instance);

            if (!BaseDataEditingScriptableObject<MissionMockData>.Instance.LoadTargetMockFromRemoteConfiguration)
            {
                _bombStrikeTargetData = bsTargetMockData;
                promise.Resolve(_bombStrikeTargetData);   
                yield break;
            }
            
            string rawData = null;
            // The field is cleared here so that the null check after deserialization detects a
            // failed parse instead of seeing a target left over from an earlier load.
            _bombStrikeTargetData = null;

            var address = string.Format(MISSION_TARGET_MOCK_DATA_ADDRESS, bsTargetMockData.BombStrikeMapType.ToString());
            yield return WWWUtil.LoadTextFromWeb(address, s => { rawData = s; }, 10f);
            
            // A null or empty download falls back to the local mock and logs an error. The promise
            // is still resolved, never rejected.
            if (string.IsNullOrEmpty(rawData))
            {
                _bombStrikeTargetData = bsTargetMockData;
                Debugger.Log("Failed to load raw mission target mock data. Initialized with local mock", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                promise.Resolve(_bombStrikeTargetData);                
                yield break;
            }
            
            yield return JsonUtil.LoadJsonData<BsMissionTargetData>(rawData, data => { _bombStrikeTargetData = data; });
            // The deserialization callback never ran or gave null, so the local mock is used
            // instead.
            if (_bombStrikeTargetData == null)
            {
                _bombStrikeTargetData = bsTargetMockData;
                Debugger.Log("Failed to deserialize received mission target mock data. Initialized with local mock", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            }
            
            promise.Resolve(_bombStrikeTargetData);            
        }

        /// <summary>
        /// Passes the balance change as a delta, not an absolute count, and does nothing while the
        /// bomb-strike feature is disabled.
        /// </summary>
        private void SyncBombStrikeBombsBalance(BombType bombType, int bombDeltaBalance)
        {
            if (!LoginResponseContainer.IsBombStrikeFeatureEnabled) return;

            var bombStrikeService = JellyServiceLocator.BombStrikeService;
            bombStrikeService.UpdateBombsBalance(bombType, bombDeltaBalance);
        }
    }
}
