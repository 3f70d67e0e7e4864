/*
 * Runs a bomb-strike boss mission target. On Start it turns the injected target items into boss
 * part data, sets up the boss view, health bars, progress, bomb count and popup texts, and wires
 * up the UI, popup, Android back and mission-timer events. A health-bar click locks input, sends
 * the hit to the missions service, spends a bomb locally and plays the strike effects at once.
 * Only after the effects finish is the server result applied, setting health, progress and bombs.
 * The result may destroy a part or the whole boss and end in a popup whose button returns to the
 * mission card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Views.Missions;
using RSG;
using strange.extensions.injector.api;
using UnityEngine;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services;

namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
    /// <summary>
    /// The concrete target type comes from TargetData.BossType and is reported in every exit signal
    /// this class dispatches.
    /// </summary>
    public class MissionBsBossTarget : MissionTargetMinigameBase
    {
        [Inject] public GoFromBsTargetToMissionCardSignal GoToMissionCardSignal { get; set; }
        [Inject] public BsMissionTargetData TargetData { get; set; }
        [Inject] public IMissionsService MissionsService { get; set; }
        [Inject] public ICoroutineService CoroutineService { get; set; }
        
        /// <summary>
        /// Seconds waited after the health bars are hidden before the end-target popup is shown.
        /// </summary>
        private const float DELAY_BEFORE_DISPLAYING_END_TARGET_POPUP = 1f;
        
        // Analytics
        public const string BOSS_ITEM_DESTROYED     = "BossDestroyedItem";
        /// <summary>
        /// These result strings go into the attack analytics event, and each one marks which
        /// outcome of a hit produced the event.
        /// </summary>
        public const string BOSS_ITEM_DAMAGED       = "BossDamageItem";
        public const string BOSS_NOT_ENOUGH_BOMBS   = "BossNotEnoughBombs";
        public const string BOSS_DESTROYED          = "BossDestroyed";

        /// <summary>
        /// Part health keyed by an int id, built from TargetData in Start; hit lookups,
        /// boss-destroyed checks and analytics snapshots all read it.
        /// </summary>
        private BsMissionTargetBossData _bsMissionTargetBossData;
        /// <summary>
        /// Damage the client predicts for one bomb; it drives only the strike effects and damage
        /// number, while the server's returned HP is what gets stored.
        /// </summary>
        private int _bombDamagePoints;
        /// <summary>
        /// Assigned only in InitLocalVariables, so every hit in this class uses the regular bomb.
        /// </summary>
        private BombType _bombType;

        [SerializeField] private BsTargetBossMediator _bossMediator;
        [SerializeField] private BombStrikeTargetUiManager _uiManager;
        [SerializeField] private MissionTargetPopupManager _popupManager;
        [SerializeField] private MissionBsTargetFxManager _fxManager;

        /// <summary>
        /// The big fort boss is its own scene; every other boss type plays in the ship scene, as
        /// LoadBsTargetSceneCommand loads them.
        /// </summary>
        protected override MissionTargetType TargetMinigameType
        {
            get
            {
                if (TargetData.BossType == BsBossType.BigFort_1)
                {
                    return MissionTargetType.BombStrikeBossBigFort_1;
                }

                return MissionTargetType.BombStrikeBossShip;
            }
        }

        protected override void Start()
        {
            base.Start();
            // The boss model is rebuilt from the injected target data each time the scene starts,
            // so it reflects the server state passed in.
            BsMissionTargetBossData bsMissionTargetBossData = CreateBossTargetData(TargetData);
            Init(bsMissionTargetBossData);
            // Scene-wide events are wired after Init; the health-bar hit event was already
            // subscribed inside SetupHealthBars.
            SubscribeToEvents();
        }

        protected override void OnDestroy()
        {
            // The hit event is removed separately because SubscribeToEvents never added it.
            UnsubscribeFromEvents();
            UnsubscribeFromHitEvent();
            base.OnDestroy();
        }

        private void Init(BsMissionTargetBossData bsMissionTargetBossData)
        {
            // Read from the argument before the field is assigned, so setup uses the freshly built
            // data.
            Dictionary<int, BossPartData> bossPartsData = bsMissionTargetBossData.GetAllBossPartsData();
            InitLocalVariables();
            _bsMissionTargetBossData = bsMissionTargetBossData;
            // The mediator gets the parts before health bars are placed, because SetUpHealthBar
            // asks it for each part's bar pivot.
            _bossMediator.Setup(bossPartsData);
            SetupHealthBars(bossPartsData);
            InitProgressBar();
            InitBombBalance();
            InitPopupManager();
            // The story popup is shown last, after InitPopupManager has given it its text.
            _popupManager.ShowActionPopup();
        }

        private void InitLocalVariables()
        {
            _bombType = BombType.Regular;
            // Damage is looked up once here; since the bomb type never changes, every later
            // prediction uses this value.
            _bombDamagePoints = TargetData.GetBombDamagePoints(_bombType);
        }

        private void InitBombBalance()
        {
            _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
        }

        private void InitProgressBar()
        {
            int currentProgress = TargetData.TargetProgression.CurrentValue;
            int progressGoal = TargetData.TargetProgression.GoalValue;
            _uiManager.SetProgress(currentProgress, progressGoal);
            // The bar starts from the server-provided progress, for example 3 of 10, and only
            // advances on non-desync hit results.
            _uiManager.SetupSummarizedTargetGoal(TargetData.TargetDescriptionData.InTargetGoal);
        }

        private void InitPopupManager()
        {
            MissionTargetDescriptionData mtdd = TargetData.TargetDescriptionData;
            _popupManager.SetActionPopupText(mtdd.StoryLine1, mtdd.StoryLine2, mtdd.Action);
            _popupManager.SetEndTargetPopupText(
                mtdd.TargetGoalCompletionAction,
                mtdd.TargetGoalCompletionLine1,
                mtdd.TargetGoalCompletionLine2);
            _popupManager.SetEndMissionPopupText(
                mtdd.MissionGoalCompletionAction,
                mtdd.MissionGoalCompletionLine1,
                mtdd.MissionGoalCompletionLine2);
        }

        /// <summary>
        /// Copies each target item's id, current HP, max HP and location id into a BossPartData in
        /// list order; an empty item list yields a boss with no parts.
        /// </summary>
        private BsMissionTargetBossData CreateBossTargetData(BsMissionTargetData bsMissionTargetData)
        {
            List<BossPartData> bossPartsData = new List<BossPartData>();
            List<BsMissionTargetItemData> bsMissionTargetItemsData = bsMissionTargetData.ItemsData;
            for (int i = 0; i < bsMissionTargetItemsData.Count; i++)
            {
                BsMissionTargetItemData bsMissionTargetItemData = bsMissionTargetItemsData[i];
                int locationId = bsMissionTargetItemData.LocationId;
                var bossPartData = new BossPartData(
                    bsMissionTargetItemData.Id,
                    bsMissionTargetItemData.CurrentHp,
                    bsMissionTargetItemData.MaxHp,
                    locationId
                );
                bossPartsData.Add(bossPartData);
            }

            var bossTargetData = new BsMissionTargetBossData(bossPartsData.ToArray());
            return bossTargetData;
        }

        private void SetupHealthBars(Dictionary<int, BossPartData> bossPartsData)
        {
            foreach (KeyValuePair<int, BossPartData> keyValuePair in bossPartsData)
            {
                // Parts already at zero health get no bar and so can't be clicked; a part at 0.25
                // gets one, a part at 0 does not.
                if (keyValuePair.Value.NormalizedHealth > 0)
                {
                    SetUpHealthBar(keyValuePair.Value);
                }
            }

            // Subscribed after the bars exist; removing before adding keeps a single handler even
            // if this runs again.
            SubscribeToHitEvent();
        }

        private void SetUpHealthBar(BossPartData bossPartData)
        {
            Vector3 position = _bossMediator.GetHealthBarPivotInWorldSpace(bossPartData.LocationId);
            // The bar's id is the location id as a string, and the click handler parses that same
            // string back into the lookup key.
            _uiManager.InitializeItemHealthBar(position, bossPartData.LocationId.ToString(), bossPartData.NormalizedHealth);
        }

        private void SubscribeToHitEvent()
        {
            _uiManager.HealthBarButtonClicked -= OnHitItemRequest;
            _uiManager.HealthBarButtonClicked += OnHitItemRequest;
        }

        private void UnsubscribeFromHitEvent()
        {
            _uiManager.HealthBarButtonClicked -= OnHitItemRequest;
        }

        #region Event Subscriptions

        private void SubscribeToEvents()
        {
            SubscribeToAndroidEvents();
            SubscribeToUiEvents();
            SubscribeToPopupsEvents();
            SubscribeToMissionTimerEnd();
        }

        private void SubscribeToPopupsEvents()
        {
            // Both popups route to the same exit handler, so finishing the mission or just the
            // target leaves the scene the same way; each -= before += prevents double
            // registration.
            _popupManager.EndMissionPopupButtonClicked -= OnTargetEndPopupButtonClicked;
            _popupManager.EndMissionPopupButtonClicked += OnTargetEndPopupButtonClicked;
            _popupManager.EndTargetPopupButtonClicked -= OnTargetEndPopupButtonClicked;
            _popupManager.EndTargetPopupButtonClicked += OnTargetEndPopupButtonClicked;
        }

        private void UnsubscribeFromPopupEvents()
        {
            _popupManager.EndMissionPopupButtonClicked -= OnTargetEndPopupButtonClicked;
            _popupManager.EndTargetPopupButtonClicked -= OnTargetEndPopupButtonClicked;
        }

        private void UnsubscribeFromUiEvents()
        {
            _uiManager.BackButtonClicked -= OnBackButtonClicked;
        }

        private void SubscribeToUiEvents()
        {
            _uiManager.BackButtonClicked -= OnBackButtonClicked;
            _uiManager.BackButtonClicked += OnBackButtonClicked;
        }

        private void UnsubscribeFromEvents()
        {
            UnSubscribeFromAndroidEvents();
            UnsubscribeFromUiEvents();
            UnsubscribeFromPopupEvents();
            UnsubscribeFromMissionTimerEnd();
        }

        #endregion

        /// <summary>
        /// Receives the bar id set in SetUpHealthBar, which is the location id as a string, and
        /// uses its parsed int as the key into the boss data.
        /// </summary>
        private void OnHitItemRequest(string itemId)
        {
            try
            {
                int bossPartId = int.Parse(itemId);
                BossPartData currentBossPartData = _bsMissionTargetBossData.GetBossPartData(bossPartId);
                // Clicks on an already destroyed part are ignored with no message, no analytics
                // and no input lock.
                if (currentBossPartData.CurrentHealth <= 0)
                {
                    return;
                }
                
                // When out of bombs, the player gets a message and a not-enough-bombs event is
                // logged, but nothing is sent to the server and input stays unlocked.
                if (OutOfBombs())
                {
                    _uiManager.ShowOutOfBombsMessage();
                    HandleAnalytics(BOSS_NOT_ENOUGH_BOMBS, 
                                    _bombType.ToString(), 
                                    TargetData.BossType.ToString(), 
                                    bossPartId.ToString(),
                                    currentBossPartData.MaxHealth);
                    return;
                }

                // Input is locked before the attack so no second hit can start while this one's
                // effects and server reply are pending.
                LockInput();
                BeginAttack(currentBossPartData);
            }
            catch (ArgumentException ex)
            {
                Debugger.Log($"bossPartId could not be parsed: {ex.Message}", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            }
        }

        private void OnTargetEndPopupButtonClicked()
        {
            // Either end popup reports the target as completed and not timed out.
            var exitTargetSceneData = new ExitTargetSceneData
            {
                HasTimeEnded = false,
                IsTargetCompleted = true,
                TargetType = TargetMinigameType
            };
            GoToMissionCardSignal.Dispatch(exitTargetSceneData);
        }

        private void OnBackButtonClicked()
        {
            // Back and Android subscriptions are removed before dispatching so a second press
            // can't send the exit signal twice.
            UnsubscribeFromUiEvents();
            UnSubscribeFromAndroidEvents();

            // Leaving by the back button reports the target as not completed.
            var exitTargetSceneData = new ExitTargetSceneData
            {
                HasTimeEnded = false,
                IsTargetCompleted = false,
                TargetType = TargetMinigameType
            };
            GoToMissionCardSignal.Dispatch(exitTargetSceneData);
        }

        private void BeginAttack(BossPartData bossPartData)
        {
            int hitBossPartCurrentHealth = bossPartData.CurrentHealth;
            // The request carries the client's view of the part's health and the bomb count from
            // before this hit, because the local decrement happens later in DamageItem.
            IPromise<BsMissionItemHitResult> hitItemResponsePromise = MissionsService.HitBsTargetItem(
                TargetData.MissionId,
                TargetData.TargetIndex,
                bossPartData.BossPartId,
                hitBossPartCurrentHealth,
                _bombType,
                TargetData.BombsBalanceData.CurrentBombsAmount);

            // Only the attacked part's bar stays enabled during the attack; the server-result
            // handlers enable all bars again.
            _uiManager.DisableAllHealthBarsButOne(bossPartData.LocationId.ToString());
            DamageItem(hitItemResponsePromise, bossPartData);
        }

        #region Bomb Methods

        private bool OutOfBombs()
        {
            // Only an exact zero counts as out, checked against the combined current bomb amount.
            return TargetData.BombsBalanceData.CurrentBombsAmount == 0;
        }

        #endregion

        #region Damage Item

        /// <summary>
        /// The server request is already in flight; the effects play at once from predicted health,
        /// and the server result is read only in Done, after the effect chain or its Catch has
        /// finished.
        /// </summary>
        private void DamageItem(IPromise<BsMissionItemHitResult> hitItemResponsePromise, BossPartData bossPartData)
        {
            int currentBossPartHealth = bossPartData.CurrentHealth;
            // Predicted health is clamped at zero: 30 HP hit for 50 gives 0, and 150 of a 200 max
            // hit for 50 gives 100, drawn as 0.5.
            int newBossPartHealth = Math.Max(0, currentBossPartHealth - _bombDamagePoints);
            float normalizedHealth = (float) newBossPartHealth / bossPartData.MaxHealth;

            Transform bombHitPivot = _bossMediator.GetBombHitPivot(bossPartData.LocationId);
            // The bomb is spent locally right away; a failed request refunds it, and a successful
            // one overwrites it with the server balance.
            UpdateBombBalanceOnHitRequest();

            _fxManager.SpawnBombAndPlayStrikeAnimation(bombHitPivot, false)
                .Then(() =>
                {
                    _uiManager.DisplayDamageAmount(_bombDamagePoints, bombHitPivot.position);
                })
                .Then(() =>
                {
                    // ShakeCamera returns an already resolved promise, so the boss damage
                    // animation starts without waiting for the shake.
                    return _fxManager.ShakeCamera(false);
                })
                .Then(() =>
                {
                    return _bossMediator.DamageBoss(bossPartData.LocationId, normalizedHealth);
                })
                .Catch(OnPlayFxFailure)
                .Done(() =>
                {
                    // Because Done follows the Catch, the server result is still handled after an
                    // effect failure.
                    HandleDamageItemResponse(hitItemResponsePromise, bossPartData);
                });
        }

        private void OnPlayFxFailure(Exception ex)
        {
            // Logs and reports the effect error and unlocks input; the health bars stay disabled
            // until the server result handler enables them.
            UnityEngine.Debug.LogError(ex.StackTrace);
            ReportError(ex.Message, "DamageBossException");
            UnlockInput();
        }

        private void HandleDamageItemResponse(IPromise<BsMissionItemHitResult> hitItemResponsePromise, BossPartData bossPartData)
        {
            hitItemResponsePromise
                .Catch(hitResult => { OnHandleDamageItemFailure(); })
                .Done(hitResult => { OnHandleDamageItemSuccess(hitResult, bossPartData); });
        }
        
        private void OnHandleDamageItemFailure()
        {
            // The refund undoes the bomb spent in DamageItem, so a failed request costs the player
            // nothing.
            UpdateBombBalanceOnHitFailure();
            _uiManager.EnableAllHealthBars();
            UnlockInput();
        }

        private void OnHandleDamageItemSuccess(BsMissionItemHitResult hitResult, BossPartData bossPartData)
        {
            int locationId = bossPartData.LocationId;
            // The normalized value comes from server HP: 100 HP with a max of 200 gives 0.5.
            float normalizedHealth = (float) hitResult.CurrentHp / bossPartData.MaxHealth;
            // The local bomb count is captured before the server balance overwrites it, so the
            // desync message can show both.
            int currentBombsAmount = TargetData.BombsBalanceData.CurrentBombsAmount;
            UpdateBombBalanceOnHitSuccess(hitResult.BombsBalance);

            // On desync, the server's HP is written into the part and its bar, progress is left
            // alone, no destruction runs and no analytics are sent.
            if (hitResult.IsDesync)
            {
                int clientCurrentHealth = bossPartData.CurrentHealth;
                int serverCurrentHealth = hitResult.CurrentHp;
                bossPartData.UpdateCurrentHealth(hitResult.CurrentHp);
                _uiManager.UpdateItemHealthBar(locationId.ToString(), normalizedHealth);
                
                string errorMessage = $"State synchronized. Boss part id: {locationId}, HP from={clientCurrentHealth} to={serverCurrentHealth}" +
                                      $"Client Bombs Amount={currentBombsAmount}, Server Bombs Amount={hitResult.BombsBalance.CurrentBombsAmount}";
                if (MideRel.JellyServiceLocator.GameConfig.IsDevelopment)
                {
                    ReportError(errorMessage, "BossDamageStateDesyncRecovery");
                }

                _uiManager.EnableAllHealthBars();
                UnlockInput();
            }
            else
            {
                // Progress and stored part health follow the server, with the part looked up by
                // location id.
                _uiManager.SetProgress(hitResult.TargetProgression.CurrentValue, hitResult.TargetProgression.GoalValue);
                _bsMissionTargetBossData.UpdateBossPartCurrentHealth(locationId, hitResult.CurrentHp);

                // At zero or less, the part's bar is removed first, then a whole-boss kill is
                // checked, then input is unlocked, bars are enabled and the item-destroyed event
                // is logged.
                if (hitResult.CurrentHp <= 0)
                {
                    DestroyHealthBar(locationId.ToString())
                        .Then(() => HandleDestroyBoss(hitResult, bossPartData, locationId)) 
                        .Then(() =>
                        {
                            UnlockInput();
                        })
                        .Then(() =>
                        {
                            _uiManager.EnableAllHealthBars();
                        })
                        .Then(() =>
                        {
                            HandleAnalytics(BOSS_ITEM_DESTROYED,
                                            _bombType.ToString(),
                                            TargetData.BossType.ToString(),
                                            locationId.ToString(),
                                            bossPartData.MaxHealth);
                        });
                }
                else
                {
                    // The bar is redrawn from the part data's health, and input is unlocked only
                    // after the bar update promise resolves.
                    _uiManager.UpdateItemHealthBar(locationId.ToString(), bossPartData.NormalizedHealth)
                        .Then(() =>
                        {
                            UnlockInput();
                        })
                        .Then(() =>
                        {
                            _uiManager.EnableAllHealthBars();
                        })
                        .Then(() =>
                        {
                            HandleAnalytics(BOSS_ITEM_DAMAGED, 
                                            _bombType.ToString(), 
                                            TargetData.BossType.ToString(), 
                                            locationId.ToString(), 
                                            bossPartData.MaxHealth);
                        });
                }
            }
        }

        /// <summary>
        /// The destruction animation plays only when IsBossDestroyed is true, followed by the end
        /// sequence and the boss-destroyed event; otherwise a resolved promise lets the caller's
        /// chain continue at once.
        /// </summary>
        private IPromise HandleDestroyBoss(BsMissionItemHitResult hitResult, BossPartData bossPartData, int locationId)
        {
            if (_bsMissionTargetBossData.IsBossDestroyed())
            {
                return _bossMediator.DestroyBoss()
                    .Then(() =>
                    {
                        OnFinishedDestroySequence(hitResult);
                    })
                    .Then(() => 
                    {
                        HandleAnalytics(BOSS_DESTROYED, 
                                        _bombType.ToString(),
                                        TargetData.BossType.ToString(), 
                                        locationId.ToString(), 
                                        bossPartData.MaxHealth);
                    });
            }
            return Promise.Resolved();
        }

        private void OnFinishedDestroySequence(BsMissionItemHitResult hitResult)
        {
            UnlockInput();

            // Mission completion takes precedence over target completion; if the server reports
            // neither, no popup is shown and the player stays in the scene.
            if (hitResult.IsMissionCompleted)
            {
                EndMissionSequence();
            }
            else if (hitResult.IsTargetCompleted)
            {
                EndTargetSequence();
            }
        }

        private void EndMissionSequence()
        {
            // Back is disabled so the popup button is the only exit; unlike the target end, the
            // health bars stay visible here.
            _uiManager.DisableBackButton();
            _popupManager.ShowEndMissionPopup();
        }

        private void EndTargetSequence()
        {
            // The bars are hidden and back is disabled before the delay, so nothing can be clicked
            // during the wait before the popup.
            _uiManager.HideAllHealthBars();
            _uiManager.DisableBackButton();

            CoroutineService.WaitFor(DELAY_BEFORE_DISPLAYING_END_TARGET_POPUP)
                .Done(() => { _popupManager.ShowEndTargetPopup(); });
        }

        #endregion

        private IPromise DestroyHealthBar(string itemId)
        {
            return _uiManager.DestroyHealthBar(itemId);
        }

        #region Bombs

        private void UpdateBombBalanceOnHitRequest()
        {
            // Takes one bomb of the current type off the local balance and refreshes the shown
            // total before the server has answered.
            TargetData.BombsBalanceData.UpdateBombsBalance(_bombType, -1);
            _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
        }

        private void UpdateBombBalanceOnHitSuccess(BombStrikeBalanceData bombBalance)
        {
            // With no bomb list in the response, the local balance keeps the decrement made when
            // the hit was requested.
            if (bombBalance == null || bombBalance.Bombs.IsNullOrEmpty())
            {
                return;
            }

            foreach (BombData bombData in bombBalance.Bombs)
            {
                // Each type's count is set to the server value rather than adjusted, and the shown
                // total is refreshed after each type.
                TargetData.BombsBalanceData.SetBombsBalance(bombData.Type, bombData.Amount);
                _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
            }
        }

        private void UpdateBombBalanceOnHitFailure()
        {
            // Gives back the bomb taken in UpdateBombBalanceOnHitRequest when the server request
            // fails.
            TargetData.BombsBalanceData.UpdateBombsBalance(_bombType, 1);
            _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
        }

        #endregion

        #region Analytics Methods

        /// <summary>
        /// Snapshots every part's current health keyed by its id string at send time; for the
        /// item-destroyed event the hit part already shows 0, because the server HP was stored
        /// first.
        /// </summary>
        private MissionBsAttackAnalyticsData GetDataForAnalytics(string result, 
                                                                 string bombId, 
                                                                 string bossType, 
                                                                 string hitItemId,
                                                                 int itemMaxHp,
                                                                 Dictionary<string, long> prizeClaimed = null)
        {
            var itemsHp = new Dictionary<string, int>();

            Dictionary<int, BossPartData> bossPartData = _bsMissionTargetBossData.GetAllBossPartsData();
            foreach (KeyValuePair<int,BossPartData> keyValuePair in bossPartData)
            {
                string key = keyValuePair.Key.ToString();
                int value = keyValuePair.Value.CurrentHealth;

                if (!itemsHp.ContainsKey(key))
                {
                    itemsHp.Add(key, value);
                }
                else
                {
                    Debugger.Log("Analytics error: itemsHp dictionary already contains itemId key: " + key, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                }
            }
            var analyticsData = new MissionBsAttackAnalyticsData(
                null,
                itemsHp,
                itemMaxHp,
                bombId,
                hitItemId,
                result,
                prizeClaimed,
                bossType);
            return analyticsData;
        }

        /// <summary>
        /// Every call in this class leaves prizes unset, so the prize dictionary passed on is null.
        /// </summary>
        private void HandleAnalytics(string result, 
                                     string bombType, 
                                     string bossType, 
                                     string hitItemId, 
                                     int hitItemMaxHp,
                                     List<BombStrikePrizeData> prizes = null)
        {
            Dictionary<string, long> prizesDictionary = GetPrizesDictionary(prizes);
            MissionBsAttackAnalyticsData analyticsData = GetDataForAnalytics(
                result, 
                bombType, 
                bossType, 
                hitItemId,
                hitItemMaxHp,
                prizesDictionary);
            SendAnalytics(analyticsData);
        }

        private Dictionary<string, long> GetPrizesDictionary(List<BombStrikePrizeData> prizes)
        {
            // Returns null for null prizes; ToDictionary throws if two prizes share a type.
            return prizes?.ToDictionary(prizeData => prizeData.Type.ToString(), prizeData => prizeData.Amount);
        }

        private void SendAnalytics(MissionBsAttackAnalyticsData analyticsData)
        {
            AnalyticsManager.LogMissionsBsAttack(analyticsData);
        }

        #endregion

        #region Back Button

        protected override void TransitionToMissionCardScene()
        {
            // The base class's transition to the mission card takes the same route as the
            // on-screen back button.
            OnBackButtonClicked();
        }
        #endregion     
    }
}
