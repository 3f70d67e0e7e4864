/*
 * Runs a bomb-strike mission target scene: it places each item from the injected target data on a
 * matching location controller, shows health bars, the progress bar, the bomb balance and story
 * popups, then turns player taps into bomb hits. A hit sends a request to the missions service at
 * once. A hit expected to destroy an item waits for the server reply before its effects play. A
 * hit expected only to damage an item lowers the local bomb count and plays its effects first,
 * then reconciles with the reply. The server result always replaces the local HP and bomb balance.
 * It drives progress, prizes, completion popups and analytics. The item being hit is kept in
 * shared fields that the promise callbacks read later. Exit paths dispatch one signal back to the
 * mission card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views.Missions;
using RSG;
using UnityEngine;
using Object = System.Object;

namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
    /// <summary>
    /// Abstract base for scenes whose target is attacked with bombs; the three required components
    /// are the UI, popup and effects managers wired into the serialized fields below.
    /// </summary>
    [RequireComponent(typeof(BombStrikeTargetUiManager))]
    [RequireComponent(typeof(MissionTargetPopupManager))]
    [RequireComponent(typeof(MissionBsTargetFxManager))]
    public abstract class MissionBsBasedTarget : MissionTargetMinigameBase
    {
        /// <summary>
        /// Seconds EndTargetSequence waits, after hiding the health bars, before it shows the
        /// end-target popup.
        /// </summary>
        private const float DELAY_BEFORE_DISPLAYING_END_TARGET_POPUP = 1.0f;
        private const float OUT_OF_HEALTH_VALUE = 0;
        /// <summary>
        /// Result labels sent in the analytics event: full destruction, partial damage, or a tap
        /// refused because no bombs were left.
        /// </summary>
        private const string ITEM_DESTROYED = "Destroyed";
        private const string ITEM_DAMAGED = "Damage";
        private const string ITEM_NOT_ENOUGH_BOMBS = "NotEnoughBombs";

        [Inject]
        public GoFromBsTargetToMissionCardSignal GoToMissionCardSignal { get; set; }
        /// <summary>
        /// Holds the client's copy of item HP, bomb balance and progression; it is edited locally
        /// and overwritten from each server hit result.
        /// </summary>
        [Inject]
        public BsMissionTargetData TargetData { get; set; }
        [Inject]
        public IMissionsService MissionsService { get; set; }
        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        /// <summary>
        /// Every location placed in the scene; those whose LocationId has no item in TargetData are
        /// hidden during Init.
        /// </summary>
        [SerializeField]
        private BsTargetLocationController[] _locationControllers;
        [SerializeField]
        protected BombStrikeTargetUiManager _uiManager;
        [SerializeField]
        protected MissionTargetPopupManager _popupManager;
        [SerializeField]
        protected MissionBsTargetFxManager _fxManager;

        /// <summary>
        /// Damage of the regular bomb, read once in Init; used to predict the outcome of a hit and
        /// to show the damage number.
        /// </summary>
        private int _bombDamagePoints;
        private BombType _bombType;
        /// <summary>
        /// The item id and data of the latest accepted hit request; the promise callbacks of the
        /// attack read these fields instead of captured copies.
        /// </summary>
        private string _hitItemId;
        private BsMissionTargetItemData _itemGoingToBeHit;

        /// <summary>
        /// Maps LocationId to its controller; a location whose Setup promise rejects keeps its key
        /// but gets a null value.
        /// </summary>
        private IDictionary<int, BsTargetLocationController> _locationIdToControllerDictionary = new Dictionary<int, BsTargetLocationController>();
        /// <summary>
        /// Only items with a known type are added, so unknown-type items can never be looked up for
        /// a hit.
        /// </summary>
        private IDictionary<string, BsMissionTargetItemData> _itemIdToItemDictionary = new Dictionary<string, BsMissionTargetItemData>();

        protected MissionBsBasedTarget()
        {
        }

        /// <summary>
        /// Init must run before SubscribeToEvents so the managers already hold their texts and data
        /// when their events can fire.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            Init();
            SubscribeToEvents();
        }

        /// <summary>
        /// UnsubscribeFromHitEvents goes over every scene location, including ones never
        /// subscribed; removing a handler that was never added has no effect in C#.
        /// </summary>
        protected override void OnDestroy()
        {
            UnsubscribeFromEvents();
            UnsubscribeFromHitEvents();
            base.OnDestroy();
        }

        /// <summary>
        /// Leaving through this override takes the same route as the back button, so the exit data
        /// reports the target as not completed.
        /// </summary>
        protected override void TransitionToMissionCardScene()
        {
            OnBackButtonClicked();
        }
        
        /// <summary>
        /// HideUnusedLocationControllers must follow InitLocationControllers, because it hides
        /// every location whose id was not registered in the dictionary.
        /// </summary>
        private void Init()
        {
            InitLocalVariables();
            InitLocationControllers();
            InitProgressBar();
            InitBombBalance();
            InitPopupManager();
            HideUnusedLocationControllers();
            _popupManager.ShowActionPopup();
        }

        private void InitLocalVariables()
        {
            _bombType = BombType.Regular;
            _bombDamagePoints = TargetData.GetBombDamagePoints(_bombType);
        }

        /// <summary>
        /// Items whose LocationId matches no scene controller are skipped, so they get no location,
        /// no health bar and no hit handling.
        /// </summary>
        private void InitLocationControllers()
        {
            foreach (var item in TargetData.ItemsData)
            {
                var locationId = item.LocationId;

                var locationController = GetLocationControllerFromSceneSetup(locationId);
                if (locationController == null)
                {
                    continue;
                }
                InitLocationController(locationId, locationController, item);
            }
        }

        /// <summary>
        /// The location is shown and registered before the type check, so an unknown-type item
        /// still keeps its location visible but gets no item entry or setup.
        /// </summary>
        private void InitLocationController(int locationId, BsTargetLocationController locationController, BsMissionTargetItemData item)
        {
            locationController.ShowLocation();

            _locationIdToControllerDictionary[locationId] = locationController;

            var itemId = item.Id;
            var itemType = item.Type;

            if (itemType == BsTargetItemType.Unknown) //App doesn't know the item type
            {
                return;
            }

            _locationIdToControllerDictionary[locationId] = locationController;
            _itemIdToItemDictionary[itemId] = item;

            // A location already initialized keeps its first item; the second item is logged as an
            // error but stays in the item dictionary.
            if (locationController.IsInitialized)
            {
                var message = $"Can't place item {item.Type.ToString()} on location {locationId}. Location already taken by: {locationController.ItemType.ToString()}. Map: {TargetMinigameType.ToString()}";
                Debugger.Log(message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                return;
            }
            // Setup is asynchronous; only when it resolves are the health bar and hit subscription
            // added. A failure nulls the dictionary entry, and a later destroy hit on that
            // location reports MissingLocationController.
            locationController.Setup(itemId, itemType, item.NormalizedHp).Then(()=>
            {
                HandleLocationPeripherals(locationController, item, itemType);
            }).Catch(e =>
            {
                _locationIdToControllerDictionary[locationId] = null;

                var message = $"Can't initialize location {e.Message}. Error: ";
                Debugger.Log(message, Debugger.LogLevelType.Log, LogEntryCategory.None);
            });
        }

        private void HandleLocationPeripherals(BsTargetLocationController locationController, BsMissionTargetItemData item, BsTargetItemType itemType)
        {
            // Items already at zero HP get no health bar and no hit subscription, so they cannot
            // be tapped.
            if (item.NormalizedHp > 0 && itemType != BsTargetItemType.Unknown)
            {
                SetHealthBar(locationController, item.NormalizedHp);
                SubscribeToHitEvent(locationController);
            }
        }

        private void SetHealthBar(BsTargetLocationController locationController, float currentNormalizedHealth)
        {
            var healthBarPivotInWorldSpace = locationController.GetHealthBarPivotInWorldSpace();
            _uiManager.InitializeItemHealthBar(healthBarPivotInWorldSpace, locationController.ItemId, currentNormalizedHealth);
        }

        /// <summary>
        /// Returns the first controller with a matching LocationId, or null when the scene has
        /// none.
        /// </summary>
        private BsTargetLocationController GetLocationControllerFromSceneSetup(int locationId)
        {
            return _locationControllers.FirstOrDefault(lc => lc.LocationId == locationId);
        }

        private void InitBombBalance()
        {
            _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
        }

        private void InitProgressBar()
        {
            var currentValue = TargetData.TargetProgression.CurrentValue;
            var goalValue = TargetData.TargetProgression.GoalValue;

            _uiManager.SetProgress(currentValue, goalValue);
            _uiManager.SetupSummarizedTargetGoal(TargetData.TargetDescriptionData.InTargetGoal);
        }

        private void InitPopupManager()
        {
            var targetDescriptionData = TargetData.TargetDescriptionData;
            _popupManager.SetActionPopupText(targetDescriptionData.StoryLine1, targetDescriptionData.StoryLine2,
                targetDescriptionData.Action);
            _popupManager.SetEndTargetPopupText(targetDescriptionData.TargetGoalCompletionAction,
                targetDescriptionData.TargetGoalCompletionLine1, targetDescriptionData.TargetGoalCompletionLine2);
            _popupManager.SetEndMissionPopupText(targetDescriptionData.MissionGoalCompletionAction,
                targetDescriptionData.MissionGoalCompletionLine1, targetDescriptionData.MissionGoalCompletionLine2);
        }

        private void HideUnusedLocationControllers()
        {
            foreach (var locationController in _locationControllers)
            {
                if (_locationIdToControllerDictionary.ContainsKey(locationController.LocationId))
                {
                    continue;
                }

                locationController.HideLocation();
            }
        }

        /// <summary>
        /// Removing before adding keeps one handler per event. The UI manager's health bar event is
        /// shared by all locations, so this guard keeps it from being subscribed once per item.
        /// </summary>
        private void SubscribeToHitEvent(BsTargetLocationController locationController)
        {
            locationController.HitRequested -= OnHitItemRequest;
            locationController.HitRequested += OnHitItemRequest;

            _uiManager.HealthBarButtonClicked -= OnHitItemRequest;
            _uiManager.HealthBarButtonClicked += OnHitItemRequest;
        }

        private void UnSubscribeFromHitEvent(BsTargetLocationController locationController)
        {
            locationController.HitRequested -= OnHitItemRequest;
            _uiManager.HealthBarButtonClicked -= OnHitItemRequest;
        }

        private void SubscribeToEvents()
        {
            SubscribeToAndroidEvents();
            SubscribeToUiEvents();
            SubscribeToPopupsEvents();
            SubscribeToMissionTimerEnd();
        }

        /// <summary>
        /// Both the end-mission and the end-target popup buttons lead to the same exit with the
        /// target marked completed.
        /// </summary>
        private void SubscribeToPopupsEvents()
        {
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

        private void UnsubscribeFromHitEvents()
        {
            foreach (var locationController in _locationControllers)
            {
                UnSubscribeFromHitEvent(locationController);
            }
        }

        private void UnsubscribeFromUiEvents()
        {
            _uiManager.BackButtonClicked -= OnBackButtonClicked;
        }

        private void OnTargetEndPopupButtonClicked()
        {
            var data = new ExitTargetSceneData
            {
                HasTimeEnded = false,
                IsTargetCompleted = true,
                TargetType = TargetMinigameType
            };

            GoToMissionCardSignal.Dispatch(data);
        }

        /// <summary>
        /// Android and UI handlers are removed first, so later back clicks no longer reach this
        /// handler before the scene changes.
        /// </summary>
        private void OnBackButtonClicked()
        {
            UnSubscribeFromAndroidEvents();
            UnsubscribeFromUiEvents();
            var data = new ExitTargetSceneData
            {
                HasTimeEnded = false,
                IsTargetCompleted = false,
                TargetType = TargetMinigameType
            };

            GoToMissionCardSignal.Dispatch(data);
        }

        /// <summary>
        /// Accepts a hit only for a known item with HP left and at least one bomb. Otherwise it
        /// returns, or shows the out-of-bombs message and logs a NotEnoughBombs analytics event
        /// without locking input.
        /// </summary>
        private void OnHitItemRequest(string itemId)
        {
            _itemGoingToBeHit = _itemIdToItemDictionary[itemId];
            if (_itemGoingToBeHit == null)
            {
                ReportError("Failed to retrieve target item from local dictionary when trying to hit it", "MissingTargetItem");
                return;
            }

            if (_itemGoingToBeHit.CurrentHp <= 0)
            {
                // this can happen when hitting the last item - clicking back button will display outOfBombs message, but if you quickly click on an item it will dispatch a hit request
                return;
            }
            _hitItemId = itemId;

            if (OutOfBombs())
            {
                _uiManager.ShowOutOfBombsMessage();
                HandleAnalytics(ITEM_NOT_ENOUGH_BOMBS, _bombType.ToString(), _itemGoingToBeHit);
                return;
            }

            // Input stays locked until a success, failure or effects-failure path calls
            // UnlockInput.
            LockInput();
            BeginAttack();
        }

        private bool OutOfBombs()
        {
            return TargetData.BombsBalanceData.CurrentBombsAmount == 0;
        }

        /// <summary>
        /// Predicts the result from local HP. For example, with HP 30 and damage 10 the expected HP
        /// is 20, so the item is damaged; with HP 10 it is 0, so the destroy path runs. The server
        /// request is sent before either path starts.
        /// </summary>
        private void BeginAttack()
        {
            var currentHp = _itemGoingToBeHit.CurrentHp;

            var expectedHp = Math.Max(0, currentHp - _bombDamagePoints);
            var shouldDestroyItem = expectedHp <= 0;
            var hitItemPromise = MissionsService.HitBsTargetItem(TargetData.MissionId, TargetData.TargetIndex, _hitItemId, currentHp, _bombType, TargetData.BombsBalanceData.CurrentBombsAmount);
            // Only the targeted item's health bar stays enabled while the hit is in progress.
            _uiManager.DisableAllHealthBarsButOne(_hitItemId);

            if (shouldDestroyItem) //Destroy item
            {
                DestroyItem(hitItemPromise);
            }
            else //Reduce item HP
            {
                DamageItem(hitItemPromise);
            }
        }

        /// <summary>
        /// Unlike DamageItem, no bomb is removed locally here; the balance changes only when the
        /// server result arrives.
        /// </summary>
        private void DestroyItem(IPromise<BsMissionItemHitResult> hitItemResponsePromise)
        {
            hitItemResponsePromise.Catch(OnDestroyItemFailure).Done(hitResult => { OnDestroyItemSuccess(hitResult, _itemGoingToBeHit); });
        }

        /// <summary>
        /// The server rejected the destroy hit, so the bars are re-enabled and input released with
        /// no HP or balance change.
        /// </summary>
        private void OnDestroyItemFailure(Exception exception)
        {
            _uiManager.EnableAllHealthBars();
            UnlockInput();
        }

        /// <summary>
        /// Bomb balance is taken from the server before any branch, so it is updated even when the
        /// item turns out to survive.
        /// </summary>
        private void OnDestroyItemSuccess(BsMissionItemHitResult hitResult, BsMissionTargetItemData hitItem)
        {
            var bombBalanceBefore = TargetData.BombsBalanceData.CurrentBombsAmount;

            UpdateBombBalanceOnHitSuccess(hitResult.BombsBalance);
            var normalizedHp = (float) hitResult.CurrentHp / hitItem.MaxHp;
            // The server says the item survived, for example with 15 of 50 HP left the bar is set
            // to 0.3. Local HP follows the server, no destroy effects play, and the report is sent
            // only in development builds.
            if (hitResult.CurrentHp > 0) //verify server hp is greater than zero
            {
                var oldItemHp = hitItem.CurrentHp;
                var newItemHp = hitResult.CurrentHp;

                hitItem.UpdateCurrentHp(hitResult.CurrentHp);
                _uiManager.UpdateItemHealthBar(_hitItemId, normalizedHp);

                var failureReason = $"State synchronized. Item type: {hitItem.Type.ToString()}, HP from={oldItemHp} to={newItemHp}" +
                                    $"Client Bombs Amount={bombBalanceBefore}, Server Bombs Amount={hitResult.BombsBalance.CurrentBombsAmount}";
                if (JellyServiceLocator.GameConfig.IsDevelopment)
                {
                    ReportError(failureReason, "DestroyItemStateDesyncRecovery");
                }
                _uiManager.EnableAllHealthBarsButOne(_hitItemId);
                UnlockInput();
                return;
            }

            if (hitResult.IsDesync) //report this error - shouldn't happen
            {
                var message = $"DestroyItemStateDesync. Item type: {hitItem.Type.ToString()}, Client HP state={hitItem.CurrentHp}, Server HP state={hitResult.CurrentHp}," +
                              $"Client Bombs Amount={bombBalanceBefore}, Server Bombs Amount={hitResult.BombsBalance.CurrentBombsAmount}";
                Debugger.Log(message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            }

            // From here the server HP is zero or below, so the local item is marked destroyed and
            // the full destroy sequence plays.
            hitItem.UpdateCurrentHp(hitResult.CurrentHp);

            var locationId = _itemGoingToBeHit.LocationId;

            var hitLocation = _locationIdToControllerDictionary[locationId];
            if (hitLocation == null)
            {
                ReportError("Failed to retrieve location controller from local dicitionary when trying to play hit fx", "MissingLocationController");
                UnlockInput();
                return;
            }

            // Zero health selects the strike point used for a fully depleted item.
            var bombStrikeLocation = hitLocation.GetBombHitLocationByHealth(0);

            var shouldPlayWowEffect = _itemGoingToBeHit.ShouldPlayWowFx;
            // After the strike animation two chains run in parallel: camera shake, damage number,
            // destroy animation and prizes; and the health bar draining to 0, its removal,
            // unlocking input and possibly disabling the back button. Progress, re-enabled bars
            // and the completion check follow only after both finish.
            _fxManager.SpawnBombAndPlayStrikeAnimation(bombStrikeLocation, shouldPlayWowEffect)
                .ThenAll(() => new IPromise[]
                {
                    _fxManager.ShakeCamera(true).Then(()=>
                    {
                        _uiManager.DisplayDamageAmount(_bombDamagePoints, bombStrikeLocation.position);
                    }).Then(() =>
                    {
                        return hitLocation.HandleItemDestroyed();
                    }).Then(()=>
                    {
                        SpawnPrizes(hitResult.Prizes, hitLocation.LocationId, hitLocation.PrizeSpawnPosition, hitLocation);
                    }),
                    _uiManager.UpdateItemHealthBar(_hitItemId, 0)
                        .Then(() =>
                        {
                            return DestroyHealthBar(_hitItemId);
                        }).Then(() =>
                        {
                            UnlockInput();
                        }).Then(()=>
                        {
                            LockBackButtonIfNeeded(hitResult);
                        })
                }).Then(() =>
                {
                     return _uiManager.SetProgress(hitResult.TargetProgression.CurrentValue, hitResult.TargetProgression.GoalValue);
                }).Then(()=>
                {
                    _uiManager.EnableAllHealthBars();
                }).Then(() =>
                {
                    CheckTargetCompletion(hitResult);
                })
                .Catch(OnPlayFxFailure).Done(() => {
                    HandleAnalytics(ITEM_DESTROYED, _bombType.ToString(), _itemGoingToBeHit, hitResult.Prizes);
                });
        }

        /// <summary>
        /// The back button is disabled only once the hit completed the target or the whole mission,
        /// before CheckTargetCompletion opens the end popup.
        /// </summary>
        private void LockBackButtonIfNeeded(BsMissionItemHitResult hitResult)
        {
            if (!hitResult.IsTargetCompleted && !hitResult.IsMissionCompleted)
            {
                return;
            }
            _uiManager.DisableBackButton();
        }

        private IPromise DestroyHealthBar(string itemId)
        {
            return _uiManager.DestroyHealthBar(itemId);
        }

        /// <summary>
        /// Plays the hit before the server answers. For example, with HP 30, damage 10 and MaxHp 50
        /// the expected HP is 20, and 0.4 picks the strike point and the hit effect strength. A
        /// bomb is removed from the local balance at once.
        /// </summary>
        private void DamageItem(IPromise<BsMissionItemHitResult> hitItemResponsePromise)
        {
            var currentHp = _itemGoingToBeHit.CurrentHp;
            var locationId = _itemGoingToBeHit.LocationId;
            
            var expectedHp = Math.Max(0, currentHp - _bombDamagePoints); //verification if we are in sync
            var normalizedHp = (float)expectedHp / _itemGoingToBeHit.MaxHp; //for fx

            var hitLocation = _locationIdToControllerDictionary[locationId];
            var bombStrikeLocation = hitLocation.GetBombHitLocationByHealth(normalizedHp);

            UpdateBombBalanceOnHitRequest();

            _fxManager.SpawnBombAndPlayStrikeAnimation(bombStrikeLocation, false).Then(() =>
            {
                _uiManager.DisplayDamageAmount(_bombDamagePoints, bombStrikeLocation.position);
            }).Then(()=>
            {
                return _fxManager.ShakeCamera(false);
            }).Then(()=>
            {
                hitLocation.PlayItemHitFx(normalizedHp);
            })
            .Catch(OnPlayFxFailure).Done(()=>
            {
                HandleDamageItemResponse(hitItemResponsePromise, _itemGoingToBeHit);
            });
        }

        /// <summary>
        /// Releases the locked input after logging, so a failed effect does not leave the scene
        /// frozen.
        /// </summary>
        private void OnPlayFxFailure(Exception ex)
        {
            UnityEngine.Debug.LogError(ex.StackTrace);
            ReportError(ex.Message, "HitItemException");
            UnlockInput();
        }

        private void HandleDamageItemResponse(IPromise<BsMissionItemHitResult> hitItemResponsePromise, BsMissionTargetItemData hitItem)
        {
            hitItemResponsePromise.Catch(exception =>
            {
                OnHandleDamageItemFailure();
            }).Done(response =>
            {
                OnHandleDamageItemSuccess(response, hitItem);
            });
        }

        /// <summary>
        /// Returns the bomb taken by UpdateBombBalanceOnHitRequest, since the server did not accept
        /// the hit.
        /// </summary>
        private void OnHandleDamageItemFailure()
        {
            UpdateBombBalanceOnHitFailure();
            _uiManager.EnableAllHealthBars();
            UnlockInput();
        }

        /// <summary>
        /// The server balance replaces the local one here, overriding the optimistic decrement when
        /// the result carries bomb data.
        /// </summary>
        private void OnHandleDamageItemSuccess(BsMissionItemHitResult hitResult, BsMissionTargetItemData hitItem)
        {
            var bombBalanceBefore = TargetData.BombsBalanceData.CurrentBombsAmount;
            UpdateBombBalanceOnHitSuccess(hitResult.BombsBalance);

            var normalizedHp = (float)hitResult.CurrentHp / hitItem.MaxHp;

            var shouldDestroyItem = hitResult.CurrentHp <= 0;
            // Runs when the server flags a desync or reports the item at zero HP. Local HP and the
            // bar follow the server, and the back button lock and completion check run here. No
            // destroy animation, prizes or analytics follow in this branch.
            if (hitResult.IsDesync || shouldDestroyItem) //Player is out of sync with the server!
            {
                var oldItemHp = hitItem.CurrentHp;
                var newItemHp = hitResult.CurrentHp;

                hitItem.UpdateCurrentHp(newItemHp); //Force sync
                _uiManager.UpdateItemHealthBar(_hitItemId, normalizedHp);

                //Report fix
                string failureReason;
                if (shouldDestroyItem)
                {
                    failureReason = $"Item state desync when trying to damage: {hitResult.CurrentHp} instead of expected {hitItem.CurrentHp} (should be destroyed)." +
                                    $"Client Bombs Amount={bombBalanceBefore}, Server Bombs Amount={hitResult.BombsBalance.CurrentBombsAmount}";
                }
                else
                {
                    failureReason = $"State synchronized. Item type: {hitItem.Type.ToString()}, HP from={oldItemHp} to={newItemHp}." +
                                    $"Client Bombs Amount={bombBalanceBefore}, Server Bombs Amount={hitResult.BombsBalance.CurrentBombsAmount}";
                }

                if (JellyServiceLocator.GameConfig.IsDevelopment)
                {
                    ReportError(failureReason, "DamageItemStateDesyncRecovery");
                }

                _uiManager.EnableAllHealthBarsButOne(_hitItemId);
                UnlockInput();
                LockBackButtonIfNeeded(hitResult);
                CheckTargetCompletion(hitResult);
                return;
            }
            // Regular path: the server agrees the item survived, so HP and bar are updated and a
            // Damage analytics event is sent.
            hitItem.UpdateCurrentHp(hitResult.CurrentHp);
            _uiManager.UpdateItemHealthBar(_hitItemId, normalizedHp);

            _uiManager.EnableAllHealthBarsButOne(_hitItemId);
            UnlockInput();
            
            HandleAnalytics(ITEM_DAMAGED, _bombType.ToString(), hitItem);
        }

        private void UpdateBombBalanceOnHitRequest()
        {
            TargetData.BombsBalanceData.UpdateBombsBalance(_bombType, -1);
            _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
        }

        /// <summary>
        /// A null or empty bomb list from the server leaves the local balance untouched. Otherwise
        /// each listed bomb type is set to its server amount, and the UI is refreshed after each
        /// entry.
        /// </summary>
        private void UpdateBombBalanceOnHitSuccess(BombStrikeBalanceData bombBalance)
        {
            if (bombBalance == null || bombBalance.Bombs.IsNullOrEmpty())
            {
                return;
            }

            foreach (var bomb in bombBalance.Bombs)
            {
                TargetData.BombsBalanceData.SetBombsBalance(bomb.Type, bomb.Amount);
                _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
            }
        }

        private void UpdateBombBalanceOnHitFailure()
        {
            TargetData.BombsBalanceData.UpdateBombsBalance(_bombType, 1);
            _uiManager.UpdateBombBalance(TargetData.BombsBalanceData.CurrentBombsAmount);
        }

        /// <summary>
        /// Mission completion is checked first and returns, so only one end popup is shown even
        /// when both flags are set.
        /// </summary>
        private void CheckTargetCompletion(BsMissionItemHitResult hitResult)
        {
            if (hitResult.IsMissionCompleted)
            {
                EndMissionSequence();
                return;
            }
            if (hitResult.IsTargetCompleted)
            {
                EndTargetSequence();
            }
        }

        private void EndMissionSequence()
        {
            _popupManager.ShowEndMissionPopup();
        }

        /// <summary>
        /// Health bars are hidden right away, and the popup appears after
        /// DELAY_BEFORE_DISPLAYING_END_TARGET_POPUP seconds.
        /// </summary>
        private void EndTargetSequence()
        {
            _uiManager.HideAllHealthBars();
            CoroutineService.WaitFor(DELAY_BEFORE_DISPLAYING_END_TARGET_POPUP).Done(()=>
            {
                _popupManager.ShowEndTargetPopup();
            });
        }

        /// <summary>
        /// Prizes are shown only at the given controller and only when the list is not null.
        /// </summary>
        private void SpawnPrizes(List<BombStrikePrizeData> prizes, int locationType, Vector3 position, BsTargetLocationController spawnLocation)
        {
            if (prizes != null)
            {
                spawnLocation.ShowPrizes(prizes);
            }
        }
        /// <summary>
        /// Builds two maps over every known item, keyed by type and id joined with an underscore:
        /// an item of type T with Id "a1" gets key "T_a1". itemNeededHp receives each item's
        /// LocationId and itemCurrentHp its CurrentHp. On a duplicate key the first entry is kept
        /// and an error is logged.
        /// </summary>
        private MissionBsAttackAnalyticsData GetDataForAnalytics(string result, string bombId, BsMissionTargetItemData itemData, Dictionary<string, long> prizeClaimed = null)
        {
            var itemNeededHp = new Dictionary<string, int>();
            var itemCurrentHp = new Dictionary<string, int>();

            string itemId = $"{itemData.Type.ToString()}_{itemData.Id}";

            foreach (var item in _itemIdToItemDictionary)
            {
                string itemIdKey = $"{item.Value.Type}_{item.Value.Id}";
                int itemHp = item.Value.CurrentHp;
                int locationId = item.Value.LocationId;
                if (!itemNeededHp.ContainsKey(itemIdKey))
                {
                    itemNeededHp.Add(itemIdKey, locationId);
                }
                else
                {
                    Debugger.Log($"Analytics error: itemsLocation dictionary already contains itemId key: {itemIdKey}", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                }
                if (!itemCurrentHp.ContainsKey(itemIdKey))
                {
                    itemCurrentHp.Add(itemIdKey, itemHp);
                }
                else
                {
                    Debugger.Log($"Analytics error: itemsHp dictionary already contains itemId key: {itemIdKey}", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                }
            }
            MissionBsAttackAnalyticsData data = new MissionBsAttackAnalyticsData(itemNeededHp, itemCurrentHp, itemData.MaxHp, bombId, itemId, result, prizeClaimed, string.Empty);
            return data;
        }

        /// <summary>
        /// A null list gives a null dictionary. Two prizes of the same type would make ToDictionary
        /// throw, since Type becomes the key.
        /// </summary>
        private Dictionary<string, long> GetPrizesDictionary(List<BombStrikePrizeData> prizes)
        {
            if (prizes == null)
            {
                return null;
            }
            return prizes.ToDictionary(prizeData => prizeData.Type.ToString(), prizeData => prizeData.Amount);
        }

        /// <summary>
        /// Only the destroy path passes prizes; damage and no-bomb events send a null prize map.
        /// </summary>
        private void HandleAnalytics(string result, string bombType, BsMissionTargetItemData itemData, List<BombStrikePrizeData> prizes = null)
        {
            var prizesDictionary = GetPrizesDictionary(prizes);
            var analyticsData = GetDataForAnalytics(result, bombType, itemData, prizesDictionary);
            SendAnalytics(analyticsData);
        }

        private void SendAnalytics(MissionBsAttackAnalyticsData analyticsData)
        {
            AnalyticsManager.LogMissionsBsAttack(analyticsData);
        }
    }
}
