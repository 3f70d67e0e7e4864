using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.MiniGame.BombStrike;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Managers.MiniGames.BombStrike
{
    /// <summary>
    /// Runs one bomb strike game in its scene: places the map's items, sends each hit to the
    /// server and plays its result on the item, and ends the game from the back button. One hit is
    /// handled at a time.
    /// </summary>
    public class BombStrikeMiniGameManager : View, IBombStrikeMiniGameManager
    {
        private const string TUTORIAL_SHOWN_KEY = "BombStrikeTutorialShown";
        private const BombType BOMB_TYPE = BombType.Regular;

        [SerializeField]
        private Button _backButton;

        [SerializeField]
        private BombStrikePrizeBarView _prizeBarView;

        private bool _isHitInProgress;
        private bool _hasGameEnded;

        #region Dependencies

        [Inject]
        public BombStrikeMiniGameData MiniGameData { get; set; }

        [Inject]
        public IBombStrikeService BombStrikeService { get; set; }

        [Inject]
        public IBombStrikeMapBuilderService MapBuilderService { get; set; }

        [Inject]
        public IBombStrikeUiComponentsService UiComponentsService { get; set; }

        [Inject]
        public IBombStrikeFxManager FxManager { get; set; }

        [Inject]
        public IBombStrikeBombsIndicator BombsIndicator { get; set; }

        [Inject]
        public BombStrikeHitItemSignal BombStrikeHitItemSignal { get; set; }

        [Inject]
        public ShowBombStrikeTutorialPopupSignal ShowBombStrikeTutorialPopupSignal { get; set; }

        [Inject]
        public BombStrikeMiniGamePlayedSignal BombStrikeMiniGamePlayedSignal { get; set; }

        #endregion

        #region Unity

        /// <summary>
        /// The base registers the view with its context, so the dependencies are set from here on.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            _backButton.onClick.AddListener(OnBackButtonClicked);
            BombStrikeHitItemSignal.AddListener(OnHitItem);
            StartGame();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This fragment has no local notifications service, so the next time an item's timer
        /// ends is written to the log.
        /// </summary>
        public void ReschedulePushNotifications()
        {
            var nextTimerEndSeconds = 0;
            foreach (var item in MiniGameData.Items)
            {
                var hasRunningTimer = item.CurrentHp > 0 && item.RemainingTimeSeconds > 0;
                if (hasRunningTimer && (nextTimerEndSeconds == 0 || item.RemainingTimeSeconds < nextTimerEndSeconds))
                {
                    nextTimerEndSeconds = item.RemainingTimeSeconds;
                }
            }

            Debugger.Log($"Bomb strike notification: next item timer ends in {nextTimerEndSeconds} s", Debugger.LogLevelType.Log,
                LogEntryCategory.PushNotifications);
        }

        #endregion

        #region Game flow

        private void StartGame()
        {
            _prizeBarView.InitializePrizeBar(MiniGameData.UnclaimedPrizes);
            BombsIndicator.SyncBombsBalance();

            MapBuilderService.PopulateLocations(MiniGameData.Items)
                .Catch(LogFailure)
                .Done(healthBarItemPairs =>
                {
                    UiComponentsService.RegisterHealthBars(healthBarItemPairs);
                    UiComponentsService.ShowAllHealthBarsWithDelay();
                    ShowTutorialOnFirstGame();
                });
        }

        private void ShowTutorialOnFirstGame()
        {
            if (PlayerPrefs.HasKey(TUTORIAL_SHOWN_KEY))
            {
                return;
            }

            PlayerPrefs.SetInt(TUTORIAL_SHOWN_KEY, 1);
            ShowBombStrikeTutorialPopupSignal.Dispatch();
        }

        /// <summary>
        /// A hit while another is in progress, on a destroyed item or after the game ended is
        /// ignored. Without bombs only the out-of-bombs message shows.
        /// </summary>
        private void OnHitItem(BombStrikeHitItemData hitItemData)
        {
            var itemMediator = hitItemData.DamageableItemMediator;
            if (_isHitInProgress || _hasGameEnded || itemMediator.ItemData.CurrentHp <= 0)
            {
                return;
            }

            _isHitInProgress = true;
            BombStrikeService.GetBombsBalance()
                .Catch(exception =>
                {
                    LogFailure(exception);
                    _isHitInProgress = false;
                })
                .Done(balance =>
                {
                    if (balance.CurrentBombsAmount <= 0)
                    {
                        BombsIndicator.ShowOutOfBombsMessage();
                        _isHitInProgress = false;
                        return;
                    }

                    StrikeItem(itemMediator);
                });
        }

        /// <summary>
        /// The item takes the expected damage at once and the bomb falls while the server answers;
        /// the server's health then replaces the expected one. For example, 80 HP and 30 damage
        /// show 50 until the reply arrives.
        /// </summary>
        private void StrikeItem(DamageableItemMediator itemMediator)
        {
            var itemData = itemMediator.ItemData;
            var damagePoints = BombStrikeService.GetBombDamagePoints(BOMB_TYPE);
            var expectedHp = Math.Max(0, itemData.CurrentHp - damagePoints);
            var damageDealt = itemData.CurrentHp - expectedHp;
            var isItemExpectedToBeDestroyed = expectedHp == 0;

            var hitItemPromise = BombStrikeService.HitItem(itemData.Id, itemData.CurrentHp, BOMB_TYPE);
            UiComponentsService.SetAllHealthBarsDisableButOne(itemData.Id);
            itemMediator.UpdateItemHealth(expectedHp);
            var strikeLocation = itemMediator.GetBombStrikeLocation();

            FxManager.SpawnBombAndPlayStrikeAnimation(strikeLocation, isItemExpectedToBeDestroyed)
                .Then(() =>
                {
                    FxManager.ShakeCamera(isItemExpectedToBeDestroyed);
                    UiComponentsService.DisplayDamageAmount(damagePoints, strikeLocation.position);
                    itemMediator.PlayItemHitFx();
                })
                .Then(() => hitItemPromise)
                .Catch(exception => OnHitFailed(itemMediator, damageDealt, exception))
                .Done(hitResult => OnHitSucceeded(itemMediator, hitResult));
        }

        private void OnHitSucceeded(DamageableItemMediator itemMediator, BombStrikeItemHitResult hitResult)
        {
            var itemData = itemMediator.ItemData;

            BombsIndicator.SyncBombsBalance();
            itemMediator.UpdateItemHealth(hitResult.CurrentHp);

            if (hitResult.CurrentHp <= 0)
            {
                DestroyItem(itemMediator, hitResult);
            }
            else
            {
                itemMediator.UpdateDamagedItemState();
                itemMediator.SyncTimer(hitResult.RemainingTimeSeconds);
            }

            UiComponentsService.SetAllHealthBarsEnabledButOne(itemData.Id);
            _isHitInProgress = false;
        }

        /// <summary>
        /// The prizes appear at the item's location once it has sunk or collapsed; the health bar
        /// hides and goes meanwhile.
        /// </summary>
        private void DestroyItem(DamageableItemMediator itemMediator, BombStrikeItemHitResult hitResult)
        {
            var itemData = itemMediator.ItemData;
            var location = MapBuilderService.GetLocation(itemData.LocationId);
            var prizesPosition = itemMediator.transform.position;

            UiComponentsService.HideHealthBar(itemData.Id).Then(() =>
            {
                UiComponentsService.UnRegisterAndDestroyHealthBar(itemData.Id);
            });

            itemMediator.HandleItemDestroyed()
                .Done(() => location.SetPrizes(hitResult.Prizes, prizesPosition), LogFailure);
        }

        private void OnHitFailed(DamageableItemMediator itemMediator, int damageDealt, Exception exception)
        {
            LogFailure(exception);
            itemMediator.UndoItemDamage(damageDealt);
            UiComponentsService.SetAllHealthBarsEnabledButOne(itemMediator.ItemData.Id);
            _isHitInProgress = false;
        }

        /// <summary>
        /// Leaving waits for a hit in progress to finish; the game ends once.
        /// </summary>
        private void OnBackButtonClicked()
        {
            if (_isHitInProgress || _hasGameEnded)
            {
                return;
            }

            _hasGameEnded = true;
            BombStrikeMiniGamePlayedSignal.Dispatch();
        }

        private void LogFailure(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike);
        }

        #endregion
    }
}
