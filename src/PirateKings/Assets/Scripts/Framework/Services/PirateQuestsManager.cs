/*
 * Keeps the player's quests in two maps, one keyed by quest type and one by quest id, loads them
 * from the server and updates them as server responses arrive. Initialize empties both maps and
 * requests the quests. Its callback stores each quest, starts a cards distribution timer when the
 * server reports time left, raises Initialized and then listens to every server response.
 * SkipQuest and ClaimQuestReward store the pending quest type in a field and send a request
 * without a callback, so the outcome is matched later by response type in the shared response
 * handler, which replaces the quest in both maps and raises the end event. The same handler
 * applies quest progress carried in any response's player state.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Store;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Collections;
using PirateKings.Collections.Utils;
using PirateKings.Framework.DataTypes.PirateQuests;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Timers;
using PirateKings.Managers.Analytics;

#endregion

namespace PirateKings.Assets.Scripts.Framework.Services
{
    public class PirateQuestsManager : IPirateQuestsManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// At most one quest per type; the public getters, skip and claim all look quests up here.
        /// </summary>
        private readonly IDictionary<PirateQuestType, PirateQuest> _quests;
        /// <summary>
        /// Holds the same quest objects keyed by QuestId, so progress reported by id reaches the
        /// quest that the type map returns.
        /// </summary>
        private readonly IDictionary<string, PirateQuest> _questsById;

        /// <summary>
        /// Type of the skip request in flight; its response has no callback and reads this field,
        /// so a second skip sent before the response overwrites it.
        /// </summary>
        private PirateQuestType _skipQuestType;
        /// <summary>
        /// Type of the claim request in flight, read by the claim response handler in the same way
        /// as the skip type.
        /// </summary>
        private PirateQuestType _claimQuestType;

        #endregion Fields

        #region Constructors

        public PirateQuestsManager(CKMClient ckmClient)
        {
            _quests = new Dictionary<PirateQuestType, PirateQuest>();
            _questsById = new Dictionary<string, PirateQuest>();

            CkmClient = ckmClient;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set to true only after a valid quest response.
        /// </summary>
        private bool IsInitializedSuccessfully { get; set; }
        public bool IsInitialized { get; private set; }
        public bool CanSkipQuest { get; private set; }
        /// <summary>
        /// Started only when the server reports a nonzero pack prize time, and disposed in its own
        /// end callback.
        /// </summary>
        private ITimerObject CardsDistributionTimer { get; set; }
        private CKMClient CkmClient { get; set; }
        public bool HasCardsDistribution { get; private set; }

        public PirateQuest KillerQuest
        {
            get { return GetQuestByType(PirateQuestType.Killer); }
        }

        public PirateQuest RobberQuest
        {
            get { return GetQuestByType(PirateQuestType.Robber); }
        }

        public PirateQuest OtherQuest
        {
            get { return GetQuestByType(PirateQuestType.Other); }
        }

        /// <summary>
        /// Recounted on each read by walking every stored quest.
        /// </summary>
        public int CompletedQuestsAmount
        {
            get { return GetCompletedQuestsAmount(); }
        }

        #endregion Properties

        #region Delegates

        public event Action BeginInitialize;
        public event Action CardsDistributionEnded;

        public event Action<bool> Initialized;
        public event Action<PirateQuestType> BeginSkipQuest;
        public event Action<PirateQuestType, bool> EndSkipQuest;

        public event Action<PirateQuestType> BeginClaimReward;
        public event Action<PirateQuestClaimResult> EndClaimReward;

        public event Action<PirateQuestType, int, int> QuestProgress; // Type, Progress, Goal
        public event Action<PirateQuestType> QuestComplete;

        public event Action CanSkipStateChanged;
        #endregion Events

        #region IDisposable

        /// <summary>
        /// Stops handling server responses and empties both quest maps.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeFromServerResponse();
            ClearQuests();
        }

        #endregion IDisposable

        #region IPirateQuestsManager

        /// <summary>
        /// CanSkipQuest is set directly rather than through SetCanSkip, so no CanSkipStateChanged
        /// is raised here; the server value raises it later only if it differs.
        /// </summary>
        public void Initialize()
        {
            ClearQuests();
            CanSkipQuest = true; // default value, will be updated at server response
            IsInitialized = false;
            IsInitializedSuccessfully = false;
            BeginInitialize.SafeInvoke();
            CkmClient.GetPirateQuests(OnPirateQuestsReceived);
        }

        /// <summary>
        /// BeginSkipQuest always fires. An unknown type ends at once with false; otherwise the
        /// result arrives through OnBaseServerResponse. CanSkipQuest is not checked here.
        /// </summary>
        public void SkipQuest(PirateQuestType questType)
        {
            BeginSkipQuest.SafeInvoke(questType);

            if (!QuestExists(questType))
            {
                EndSkipQuest.SafeInvoke(questType, false);
                return;
            }

            _skipQuestType = questType;
            PirateQuest quest = _quests[questType];
            CkmClient.SkipPirateQuest(quest.QuestId, null);
        }

        /// <summary>
        /// BeginClaimReward always fires. An unknown type ends at once with a failed result that
        /// carries no reward; otherwise the result arrives through OnBaseServerResponse.
        /// </summary>
        public void ClaimQuestReward(PirateQuestType questType)
        {
            BeginClaimReward.SafeInvoke(questType);

            if (!QuestExists(questType))
            {
                var errorResult = new PirateQuestClaimResult(questType, false, null);
                EndClaimReward.SafeInvoke(errorResult);
                return;
            }

            _claimQuestType = questType;
            PirateQuest quest = _quests[questType];
            CkmClient.ClaimPirateQuest(quest.QuestId, null);
        }

        /// <summary>
        /// Returns null when no quest of that type is stored.
        /// </summary>
        public PirateQuest GetQuestByType(PirateQuestType type)
        {
            PirateQuest quest;
            _quests.TryGetValue(type, out quest);
            return quest;
        }

        /// <summary>
        /// Returns null for an unknown id; a null id makes the dictionary throw.
        /// </summary>
        public PirateQuest GetQuestById(string id)
        {
            PirateQuest quest;
            _questsById.TryGetValue(id, out quest);
            return quest;
        }

        #endregion IPirateQuestsManager

        #region Private

        /// <summary>
        /// A null or invalid response reports failure through Initialized and leaves the maps empty
        /// and the response handler unsubscribed.
        /// </summary>
        private void OnPirateQuestsReceived(GetPirateQuestsRespose questsResponse)
        {
            if (questsResponse == null || !questsResponse.IsValid)
            {
                IsInitialized = false;
                IsInitializedSuccessfully = false;
                Initialized.SafeInvoke(IsInitializedSuccessfully);
                return;
            }

            SetCanSkip(questsResponse.CanSkip);

            foreach (var quest in questsResponse.Quests)
            {
                // Quests without a reward are not stored, and when the response repeats a type
                // only the first quest of that type is kept.
                bool isFakeQuest = quest.QuestReward == null;
                if (!isFakeQuest && !QuestExists(quest.Type))
                {
                    AddQuest(quest);
                }
            }

            // Zero means no distribution. For example, 90 sets HasCardsDistribution and starts a
            // timer for that many seconds that ends in OnCardsDistributionTimerEnded.
            ulong secondsLeft = questsResponse.PackPrizeTimerInSeconds;
            HasCardsDistribution = secondsLeft != 0;
            if (HasCardsDistribution)
            {
                CardsDistributionTimer = JellyServiceLocator.TimersService.RunTimerObjectFor
                (
                    secondsLeft,
                    null,
                    OnCardsDistributionTimerEnded
                );
            }

            IsInitializedSuccessfully = true;
            IsInitialized = true;
            Initialized.SafeInvoke(IsInitializedSuccessfully);

            AnalyticsManager.LogQuestInSession(_quests);

            // Subscribing only after a valid load means progress, claim and skip responses are
            // ignored until quests exist.
            SubscribeToBaseServerResponse();
        }

        /// <summary>
        /// Clears the flag and notifies listeners before disposing the timer, then reports the
        /// quests that offer packs.
        /// </summary>
        private void OnCardsDistributionTimerEnded()
        {
            HasCardsDistribution = false;
            CardsDistributionEnded.SafeInvoke();
            CardsDistributionTimer.Dispose();

            SendQuestChangeAnalytics();
        }

        private void SubscribeToBaseServerResponse()
        {
            // Removing before adding keeps a single subscription across repeated Initialize calls,
            // so each response is handled once.
            CkmClient.OnServerResponse -= OnBaseServerResponse;
            CkmClient.OnServerResponse += OnBaseServerResponse;
        }

        private void UnsubscribeFromServerResponse()
        {
            CkmClient.OnServerResponse -= OnBaseServerResponse;
        }

        /// <summary>
        /// Raises CanSkipStateChanged only on a real change: true to false after a successful skip
        /// fires it, while false to false stays silent.
        /// </summary>
        private void SetCanSkip(bool canSkip)
        {
            bool oldValue = CanSkipQuest;
            CanSkipQuest = canSkip;
            if (oldValue != CanSkipQuest)
            {
                CanSkipStateChanged.SafeInvoke();
            }
        }

        /// <summary>
        /// On failure the maps stay unchanged and the stored type is reported with false. On
        /// success the old quest's type slot gets the new quest, skipping is turned off and the
        /// skipped quest's id goes to analytics.
        /// </summary>
        private void OnSkipQuestResponse(SkipPirateQuestResponse response)
        {
            if (response == null || !response.IsValid || response.NewQuest == null || string.IsNullOrEmpty(response.NewQuest.QuestId))
            {
                Debugger.Log("PirateQuestManager.OnSkipQuestResponse() Invalid NewQuest data", Debugger.LogLevelType.Log, LogEntryCategory.Quests);
                EndSkipQuest.SafeInvoke(_skipQuestType, false);
                return;
            }

            PirateQuest questToSkip = _quests[_skipQuestType];
            ReplaceQuest(questToSkip, response.NewQuest);
            SetCanSkip(false);

            EndSkipQuest.SafeInvoke(_skipQuestType, true);
            AnalyticsManager.LogQuestSkiped(questToSkip.QuestId);
        }

        private void OnClaimPirateQuestResponse(ClaimPirateQuestResponse response)
        {
            // Built before validation, but used only on the invalid path.
            var errorResult = new PirateQuestClaimResult(_claimQuestType, false, null);
            if (IsClaimResponseInvalid(response))
            {
                Debugger.Log("PirateQuestManager.OnClaimPirateQuestResponse() Invalid NewQuest data", Debugger.LogLevelType.Log, LogEntryCategory.Quests);
                EndClaimReward.SafeInvoke(errorResult);
                return;
            }

            // The reported reward is the quest's own QuestReward unless the collections service
            // exists and the response has valid collectibles data. In that case the packs are
            // queued and the reward becomes Cards with the quest's PackSize, so PackSize 3 reports
            // Cards with amount 3.
            PirateQuest claimedQuest = _quests[_claimQuestType];
            PirateQuestValuableAmountData claimedValuableAmount = claimedQuest.QuestReward;
            ICollectionsService collectionService = JellyServiceLocator.CollectionsService;
            if (IsHandleCardsRewardSuccessful(collectionService, response))
            {
                AddUnclaimedPackToCollections(response, collectionService, claimedQuest.QuestId);
                claimedValuableAmount = CreateCardsReward(claimedQuest);
            }

            var result = new PirateQuestClaimResult(_claimQuestType, true, claimedValuableAmount);

            // Replacement happens after the result is built, so the result, UI update and
            // analytics still describe the claimed quest held in claimedQuest.
            ReplaceQuest(claimedQuest, response.NewQuest);
            UpdateUserData(claimedValuableAmount);
            EndClaimReward.SafeInvoke(result);
            AnalyticsManager.LogQuestClaimed(
                claimedQuest.QuestId,
                claimedValuableAmount.RewardType,
                claimedValuableAmount.Amount,
                response.CollectiblesTriggerData,
                claimedQuest.PackSize
            );
        }

        /// <summary>
        /// Uses the same rule as skip responses: the response must be valid and carry a replacement
        /// quest with a non-empty id.
        /// </summary>
        private static bool IsClaimResponseInvalid(ClaimPirateQuestResponse response)
        {
            return response == null || !response.IsValid || response.NewQuest == null ||
                   string.IsNullOrEmpty(response.NewQuest.QuestId);
        }

        private static PirateQuestValuableAmountData CreateCardsReward(PirateQuest claimedQuest)
        {
            var valuableAmount = new PirateQuestValuableAmountData
            {
                Amount = claimedQuest.PackSize,
                RewardType = RewardType.Cards
            };
            return valuableAmount;
        }

        /// <summary>
        /// The caller has already checked that CollectiblesTriggerData is present and valid. The
        /// packs go to analytics first and are then handed to the collections service as unclaimed,
        /// together with their text data.
        /// </summary>
        private static void AddUnclaimedPackToCollections(
            ClaimPirateQuestResponse response,
            ICollectionsService collectionService,
            string claimedQuestId)
        {
            var analyticsPackReceivedData = new AnalyticsPackReceivedData
            {
                Packs = response.CollectiblesTriggerData.Packs,
                ClaimedQuestId = claimedQuestId
            };
            AnalyticsManager.SendAlbumPacksReceivedEvent(analyticsPackReceivedData);
            collectionService.AddUnclaimedPacks(response.CollectiblesTriggerData.Packs, response.CollectiblesTriggerData.TextData);
        }

        /// <summary>
        /// True only when the service is available and the response carries collectibles data that
        /// reports itself valid.
        /// </summary>
        private bool IsHandleCardsRewardSuccessful(
            ICollectionsService collectionService,
            ClaimPirateQuestResponse response)
        {
            bool isHandleSuccessful = collectionService != null && 
                                      response.CollectiblesTriggerData != null && 
                                      response.CollectiblesTriggerData.IsValid();
            return isHandleSuccessful;
        }

        /// <summary>
        /// Cash and spins are refreshed from the client's latest player image rather than added
        /// from the reward amount. Daily coins are added by the amount cast to int, stars trigger a
        /// refresh and cards play the pack effect. Any other reward type changes nothing.
        /// </summary>
        private void UpdateUserData(PirateQuestValuableAmountData claimedValuableAmount)
        {
            switch (claimedValuableAmount.RewardType)
            {
                case RewardType.Cash:
                    GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true);
                    break;
                case RewardType.Spin:
                    SpinBar.Instance.UpdateSpinsBarVisual(CkmClient.LatestPlayerImage.Spins, true);
                    break;
                case RewardType.DailyCoin:
                    SlotMachine.Instance.AddCoins((int)claimedValuableAmount.Amount);
                    break;
                case RewardType.Star:
                    GUIManager.Instance.UpdateStars();
                    break;
                case RewardType.Cards:
                    OpenCardPackUtil.TryPlayShowCardPackFx();
                    break;
            }
        }

        private void ClearQuests()
        {
            _quests.Clear();
            _questsById.Clear();
        }

        private void AddQuest(PirateQuest pirateQuest)
        {
            _quests.SafeAdd(pirateQuest.Type, pirateQuest);
            _questsById.SafeAdd(pirateQuest.QuestId, pirateQuest);
        }

        /// <summary>
        /// The new quest is keyed by the old quest's type, so it fills the same slot whatever type
        /// it reports itself. Only the id map drops the old entry.
        /// </summary>
        private void ReplaceQuest(PirateQuest oldQuest, PirateQuest newQuest)
        {
            _quests[oldQuest.Type] = newQuest;
            _questsById.Remove(oldQuest.QuestId);
            _questsById.SafeAdd(newQuest.QuestId, newQuest);
        }

        private bool QuestExists(PirateQuestType type)
        {
            return GetQuestByType(type) != null;
        }

        /// <summary>
        /// Claim and skip are handled first, so a replacement quest is already in the id map when
        /// the same response's progress list names it.
        /// </summary>
        private void OnBaseServerResponse(BaseServerResponse response)
        {
            var claimResponse = response as ClaimPirateQuestResponse;
            if (claimResponse != null)
            {
                OnClaimPirateQuestResponse(claimResponse);
            }
            var skipResponse = response as SkipPirateQuestResponse;
            if (skipResponse != null)
            {
                OnSkipQuestResponse(skipResponse);
            }

            // A response without quest status makes no progress; claim and skip have still ended.
            if (response.PlayerState == null || response.PlayerState.QuestsStatus == null)
            {
                return;
            }

            PirateQuestProgressInfo[] questsStatus = response.PlayerState.QuestsStatus;
            foreach (var questProgress in questsStatus)
            {
                MakePirateQuestProgress(questProgress.QuestId, questProgress.QuestProgress);
            }
        }

        /// <summary>
        /// An unknown id logs an error and is skipped. Unchanged progress returns early, so events
        /// fire only on change. For example, goal 10 and progress going from 9 to 10 raises
        /// QuestProgress with 10 and 10, then QuestComplete if the quest reports itself completed.
        /// </summary>
        private void MakePirateQuestProgress(string questId, int newProgress)
        {
            PirateQuest quest = GetQuestById(questId);
            if (quest == null)
            {
                Debugger.Log(
                    "PirateQuestsManager.MakePirateQuestProgress(): Can't find quest with ID " + questId,
                    Debugger.LogLevelType.Error,
                    LogEntryCategory.Quests
                );
                return;
            }

            int oldQuestProgress = quest.QuestProgress;
            if (oldQuestProgress == newProgress)
            {
                return;
            }

            quest.QuestProgress = newProgress;
            QuestProgress.SafeInvoke(quest.Type, newProgress, quest.QuestGoal);

            if (quest.IsCompleted)
            {
                QuestComplete.SafeInvoke(quest.Type);
                AnalyticsManager.LogQuestFinished(quest.QuestId);
            }
        }

        /// <summary>
        /// Returns 0 when no quests are stored; otherwise it counts the quests whose IsCompleted is
        /// true.
        /// </summary>
        private int GetCompletedQuestsAmount()
        {
            if (_quests == null || _quests.Count == 0)
            {
                return 0;
            }

            int count = 0;
            foreach (PirateQuest quest in _quests.Values)
            {
                if (quest.IsCompleted)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Sends one analytics event for each of the three quest types that is stored and has a
        /// positive PackSize, using that quest's own reward type and amount.
        /// </summary>
        private void SendQuestChangeAnalytics()
        {
            PirateQuest questKiller = KillerQuest;
            PirateQuest questRobber = RobberQuest;
            PirateQuest questOther = OtherQuest;

            if (questKiller != null && questKiller.PackSize > 0)
            {
                AnalyticsManager.SendCollectionsQuestChangeEvent(questKiller.QuestId, questKiller.QuestReward.RewardType, questKiller.QuestReward.Amount);
            }

            if (questRobber != null && questRobber.PackSize > 0)
            {
                AnalyticsManager.SendCollectionsQuestChangeEvent(questRobber.QuestId, questRobber.QuestReward.RewardType, questRobber.QuestReward.Amount);
            }

            if (questOther != null && questOther.PackSize > 0)
            {
                AnalyticsManager.SendCollectionsQuestChangeEvent(questOther.QuestId, questOther.QuestReward.RewardType, questOther.QuestReward.Amount);
            }
        }

        #endregion Private
    }
}
