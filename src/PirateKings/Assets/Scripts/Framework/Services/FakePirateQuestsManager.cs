/*
 * Serves quests from three in-memory banks instead of a server. Initialize clears the active
 * quests and starts a coroutine. After a fixed delay, the coroutine draws one random quest per
 * type from the Killer, Robber and Other banks into the active dictionary, then marks the manager
 * initialized. Once Initialize has subscribed to the client's server responses, each response
 * advances every active quest by a tenth of its goal. Skipping and claiming replace a type's
 * active quest with another random draw. Every draw removes the quest from its bank, so the banks
 * only shrink for the life of the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Store;
using PirateKings.Framework.DataTypes.PirateQuests;
using PirateKings.Framework.Services;
using UnityEngine;
using Random = UnityEngine.Random;

namespace PirateKings.Assets.Scripts.Framework.Services
{
    public class FakePirateQuestsManager : IPirateQuestsManager, IDisposable
    {
        // ========================= PUBLIC ========================= //

        public event Action BeginInitialize;
        /// <summary>
        /// Raised from OnInitialized once the delayed load finishes; the shown code only ever
        /// passes true.
        /// </summary>
        public event Action<bool> Initialized;

        public event Action CardsDistributionEnded;

        public event Action<PirateQuestType> BeginSkipQuest;
        public event Action<PirateQuestType, bool> EndSkipQuest;

        public event Action<PirateQuestType> BeginClaimReward;
        public event Action<PirateQuestClaimResult> EndClaimReward;

        /// <summary>
        /// Arguments are the quest type, the new progress and the quest goal, in that order, as
        /// raised by MakePirateQuestProgress.
        /// </summary>
        public event Action<PirateQuestType, int, int> QuestProgress;
        /// <summary>
        /// Raised on every progress update at or above the goal, so a quest that stays active after
        /// completing raises it again on each later server response.
        /// </summary>
        public event Action<PirateQuestType> QuestComplete;

        /// <summary>
        /// Raised only through SetCanSkip, and only when the value actually changes.
        /// </summary>
        public event Action CanSkipStateChanged;

        // ========================= PRIVATE ========================= //

        private readonly IDictionary<PirateQuestType, PirateQuest> _quests;

        /// <summary>
        /// Per-type banks of quests not yet handed out; TryGetNextQuestFromList removes each quest
        /// it returns, so a bank is never refilled.
        /// </summary>
        private readonly IList<PirateQuest> _killerFakeQuests;
        private readonly IList<PirateQuest> _robberFakeQuests;
        private readonly IList<PirateQuest> _otherFakeQuests;

        /// <summary>
        /// Maps each of the three quest types to its bank; any other type makes the indexer in
        /// SkipQuest and ClaimQuestReward throw KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<PirateQuestType, IList<PirateQuest>> _questBanksByType; 

        /// <summary>
        /// Counts load coroutines started but not yet past their delay; only the coroutine that
        /// brings it to zero fills the active quests.
        /// </summary>
        private int _pendingLoads;
        
        // ========================= CONST ========================= //

        private const float FAKE_INITIALIZATION_DELAY = 1.5f;

        /// <summary>
        /// Banks are built here once per instance, not in Initialize, so quests drawn before a
        /// reinitialization are not drawn again.
        /// </summary>
        public FakePirateQuestsManager(ICoroutineService coroutineService, CKMClient ckmClient)
        {
            _quests = new Dictionary<PirateQuestType, PirateQuest>();

            CoroutineService = coroutineService;

            _killerFakeQuests = BuildFakeKillerQuestsBank();
            _robberFakeQuests = BuildFakeRobberQuestsBank();
            _otherFakeQuests = BuildFakeOtherQuestsBank();

            _questBanksByType = new Dictionary<PirateQuestType, IList<PirateQuest>>();

            _questBanksByType.Add(PirateQuestType.Killer, _killerFakeQuests);
            _questBanksByType.Add(PirateQuestType.Robber, _robberFakeQuests);
            _questBanksByType.Add(PirateQuestType.Other, _otherFakeQuests);

            CkmClient = ckmClient;
        }

        #region IPirateQuestsManager stuff

        /// <summary>
        /// Searches only the active quests, not the banks, comparing ids by string equality;
        /// returns null when no active quest matches.
        /// </summary>
        public PirateQuest GetQuestById(string id)
        {
            PirateQuest quest = null;

            foreach (var pirateQuest in _quests.Values)
            {
                if(pirateQuest.QuestId == id)
                {
                    quest = pirateQuest;
                    break;
                }
            }

            return quest;
        }

        /// <summary>
        /// Clears the banks as well as the active quests, so a later Initialize finds nothing to
        /// draw and leaves every type without a quest. Only the two initialization events are
        /// reset; subscribers to the other events stay attached.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeFromGameplayEvents();

            BeginInitialize = null;
            Initialized = null;

            _quests.Clear();

            _killerFakeQuests.Clear();
            _robberFakeQuests.Clear();
            _otherFakeQuests.Clear();
        }

        /// <summary>
        /// Returns at once; IsInitialized stays false until the coroutine calls OnInitialized after
        /// the delay. SkipQuest and ClaimQuestReward read the active dictionary through its
        /// indexer, which throws for a type with no active quest.
        /// </summary>
        public void Initialize()
        {
            CanSkipQuest = true;
            IsInitialized = false;
            IsInitializedSuccessfully = false;

            _quests.Clear();

            BeginInitialize.SafeInvoke();
            // Incremented before the coroutine starts, so a second Initialize within the delay is
            // counted; see LoadFakeQuests.
            _pendingLoads++;
            CoroutineService.StartCoroutine(LoadFakeQuests(OnInitialized));

            CanSkipQuest = true;

            // Subscribing here lets server responses arrive during the load delay, while the
            // active dictionary is still empty and ProgressAllQuests does nothing.
            SubscribeToGameplayEvents();
        }

        private void SubscribeToGameplayEvents()
        {
            // Removing first keeps the handler attached only once even if Initialize runs several
            // times.
            CkmClient.OnServerResponse -= OnServerResponse;
            CkmClient.OnServerResponse += OnServerResponse;
        }

        private void UnsubscribeFromGameplayEvents()
        {
            CkmClient.OnServerResponse -= OnServerResponse;
        }

        /// <summary>
        /// The response content is ignored; any server response counts as one gameplay event.
        /// </summary>
        private void OnServerResponse(BaseServerResponse baseResponse)
        {
            ProgressAllQuests();
        }

        /// <summary>
        /// Called on any gameplay event to progress quests in proportions
        /// </summary>
        private void ProgressAllQuests()
        {
            foreach (var quest in _quests.Values)
            {
                // Integer division by 10: a goal of 1500 adds 150, and a goal of 5 adds 0.
                // Progress is not capped, and bank quests start with progress equal to goal, so
                // the first response already moves 1000 to 1100.
                var twentyPercentOfQuestGoal = quest.QuestGoal / 10;

                MakePirateQuestProgress(quest.Type, quest.QuestProgress + twentyPercentOfQuestGoal);
            }
        }

        /// <summary>
        /// One skip is allowed per initialization, since CanSkipQuest is set back to true only by
        /// Initialize and OnInitialized. A refused skip raises EndSkipQuest with false and no
        /// BeginSkipQuest.
        /// </summary>
        public void SkipQuest(PirateQuestType questType)
        {
            if(!CanSkipQuest)
            {
                EndSkipQuest.SafeInvoke(questType, false);
                return;
            }

            // Set directly rather than through SetCanSkip, so CanSkipStateChanged is not raised
            // here.
            CanSkipQuest = false;

            var questsBank = _questBanksByType[questType];
            SkipQuestInternal(questType, questsBank);
        }

        private void SkipQuestInternal(PirateQuestType questType, IList<PirateQuest> questsBank)
        {
            BeginSkipQuest.SafeInvoke(questType);

            PirateQuest newQuest;
            // The replaced quest is dropped, not returned to its bank. The Other bank holds one
            // quest, which initialization already draws, so skipping Other ends with false.
            if(TryGetNextQuestFromList(out newQuest, questsBank))
            {
                _quests[questType] = newQuest;

                EndSkipQuest.SafeInvoke(questType, true);
            }
            else
            {
                EndSkipQuest.SafeInvoke(questType, false);
            }
        }

        /// <summary>
        /// Reports failure without replacing the quest when it is not completed or its bank is
        /// empty; on success the completed quest is replaced by a new draw. Every result carries
        /// the reward of the quest being claimed, whether the claim succeeded or not.
        /// </summary>
        public void ClaimQuestReward(PirateQuestType questType)
        {
            BeginClaimReward.SafeInvoke(questType);

            var quest = _quests[questType];

            if(quest.IsCompleted)
            {
                PirateQuest newQuest;
                var questBank = _questBanksByType[questType];
                if(TryGetNextQuestFromList(out newQuest, questBank))
                {
                    _quests[questType] = newQuest;
                    var result = new PirateQuestClaimResult(questType, true, quest.QuestReward);
                    EndClaimReward.SafeInvoke(result);
                }
                else
                {
                    var result = new PirateQuestClaimResult(questType, false, quest.QuestReward);
                    EndClaimReward.SafeInvoke(result);
                }
            }
            else
            {
                var result = new PirateQuestClaimResult(questType, false, quest.QuestReward);
                EndClaimReward.SafeInvoke(result);
            }
        }

        /// <summary>
        /// Each bank quest starts with progress equal to its goal; ids "1" to "5" are distinct
        /// across the banks, so GetQuestById can match at most one active quest.
        /// </summary>
        private IList<PirateQuest> BuildFakeKillerQuestsBank()
        {
            return new List<PirateQuest>
            {
                new PirateQuest
                {
                    QuestId = "1",
                    Description = "Killer 1 Description",
                    Name = "Killer 1",
                    QuestGoal = 1000,
                    QuestProgress = 1000,
                    Type = PirateQuestType.Killer,
                    QuestReward = new PirateQuestValuableAmountData
                    {
                        RewardType = RewardType.Cash,
                        Amount = 100
                    }
                },
                new PirateQuest
                {
                    QuestId = "2",
                    Description = "Killer 2 Description",
                    Name = "Killer 2",
                    QuestGoal = 1500,
                    QuestProgress = 1500,
                    Type = PirateQuestType.Killer,
                    QuestReward = new PirateQuestValuableAmountData
                    {
                        RewardType = RewardType.Cash,
                        Amount = 200
                    }
                },
            };
        }

        private IList<PirateQuest> BuildFakeRobberQuestsBank()
        {
            return new List<PirateQuest>
            {
                new PirateQuest
                {
                    QuestId = "3",
                    Description = "Robber 1 Description",
                    Name = "Robber 1",
                    QuestGoal = 1000,
                    QuestProgress = 1000,
                    Type = PirateQuestType.Robber,
                    QuestReward = new PirateQuestValuableAmountData
                    {
                        RewardType = RewardType.Spin,
                        Amount = 100
                    }
                },
                new PirateQuest
                {
                    QuestId = "4",
                    Description = "Robber 2 Description",
                    Name = "Robber 2",
                    QuestGoal = 1000,
                    QuestProgress = 1000,
                    Type = PirateQuestType.Robber,
                    QuestReward = new PirateQuestValuableAmountData
                    {
                        RewardType = RewardType.Spin,
                        Amount = 100
                    }
                },
            };
        }

        private IList<PirateQuest> BuildFakeOtherQuestsBank()
        {
            return new List<PirateQuest>
            {
                new PirateQuest
                {
                    QuestId = "5",
                    Description = "Other 5 Description",
                    Name = "Other 5",
                    QuestGoal = 1000,
                    QuestProgress = 1000,
                    Type = PirateQuestType.Other,
                    QuestReward = new PirateQuestValuableAmountData
                    {
                        RewardType = RewardType.DailyCoin,
                        Amount = 100
                    }
                },
            };
        }

        #endregion

        #region Initialization


        /// <summary>
        /// Runs at the end of the load coroutine; SetCanSkip(true) raises CanSkipStateChanged only
        /// if skipping was turned off since Initialize.
        /// </summary>
        private void OnInitialized()
        {
            IsInitialized = true;
            IsInitializedSuccessfully = true;

            Initialized.SafeInvoke(IsInitializedSuccessfully);

            SetCanSkip(true);
        }

        /// <summary>
        /// Compares old and new values, so setting true while already true raises nothing.
        /// </summary>
        private void SetCanSkip(bool canSkip)
        {
            bool wasCanSkip = CanSkipQuest;
            CanSkipQuest = canSkip;

            if (wasCanSkip != CanSkipQuest)
            {
                CanSkipStateChanged.SafeInvoke();
            }
        }

        private IEnumerator LoadFakeQuests(Action callback)
        {
            // WaitForSeconds uses scaled time, so the delay stretches with Time.timeScale and does
            // not end while it is 0.
            yield return new WaitForSeconds(FAKE_INITIALIZATION_DELAY);

            _pendingLoads--;
            // With two Initialize calls within the delay the count reaches 2. The first coroutine
            // drops it to 1 and stops here; the second drops it to 0 and loads.
            if (_pendingLoads > 0)
            {
                yield break;
            }

            // A type whose bank is empty gets no entry, so GetQuestByType returns null for it.
            PirateQuest killerQuest;
            if (TryGetNextQuestFromList(out killerQuest, _killerFakeQuests))
            {
                _quests.Add(PirateQuestType.Killer, killerQuest);
            }

            PirateQuest robberQuest;
            if (TryGetNextQuestFromList(out robberQuest, _robberFakeQuests))
            {
                _quests.Add(PirateQuestType.Robber, robberQuest);
            }

            PirateQuest otherQuest;
            if (TryGetNextQuestFromList(out otherQuest, _otherFakeQuests))
            {
                _quests.Add(PirateQuestType.Other, otherQuest);
            }

            callback.SafeInvoke();
        }

        #endregion

        /// <summary>
        /// TryGetValue leaves the out value at its default, so a type with no active quest yields
        /// null.
        /// </summary>
        public PirateQuest GetQuestByType(PirateQuestType type)
        {
            PirateQuest quest;
            _quests.TryGetValue(type, out quest);

            return quest;
        }

        /// <summary>
        /// Random.Range with int arguments excludes the upper bound, so a bank of two yields index
        /// 0 or 1. The chosen quest is removed, so no quest is handed out twice.
        /// </summary>
        private bool TryGetNextQuestFromList(out PirateQuest quest, IList<PirateQuest> targetList)
        {
            if(targetList.Count <= 0)
            {
                quest = null;
                return false;
            }

            var randomIndex = Random.Range(0, targetList.Count);

            quest = targetList[randomIndex];
            targetList.RemoveAt(randomIndex);

            return true;
        }

        /// <summary>
        /// Only called from ProgressAllQuests with types already in the dictionary, so the lookup
        /// is not null there. Progress is written into the quest object itself, which the Killer,
        /// Robber and Other properties then return.
        /// </summary>
        private void MakePirateQuestProgress(PirateQuestType type, int newProgress)
        {
            var quest = GetQuestByType(type);
            quest.QuestProgress = newProgress;

            QuestProgress.SafeInvoke(type, newProgress, quest.QuestGoal);

            if(quest.QuestProgress >= quest.QuestGoal)
            {
                QuestComplete.SafeInvoke(quest.Type);
            }
        }

        /// <summary>
        /// Counts active quests whose IsCompleted is true; quests still in the banks are not
        /// counted.
        /// </summary>
        private int GetCompletedQuestsAmount()
        {
            if(_quests == null || _quests.Count == 0)
            {
                return 0;
            }

            var count = 0;

            foreach (var quest in _quests.Values)
            {
                if(quest.IsCompleted)
                {
                    count++;
                }
            }

            return count;
        }

        #region Properties

        private bool IsInitializedSuccessfully { get; set; }
        public bool CanSkipQuest { get; private set; }
        private CKMClient CkmClient { get; set; }

        #endregion

        #region Public Properties

        private ICoroutineService CoroutineService { get; set; }

        public bool IsInitialized { get; private set; }
        public bool HasCardsDistribution { get; private set; }

        /// <summary>
        /// These return null for a type absent from the active quests, for example before the load
        /// coroutine finishes.
        /// </summary>
        public PirateQuest KillerQuest { get { return GetQuestByType(PirateQuestType.Killer); } }
        public PirateQuest RobberQuest { get { return GetQuestByType(PirateQuestType.Robber); } }
        public PirateQuest OtherQuest { get { return GetQuestByType(PirateQuestType.Other); } }

        /// <summary>
        /// Computed on each read by walking the active quests.
        /// </summary>
        public int CompletedQuestsAmount { get { return GetCompletedQuestsAmount(); } }

        #endregion
    }
}
