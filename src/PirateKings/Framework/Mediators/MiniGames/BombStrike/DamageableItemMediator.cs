/*
 * Mediates one damageable Bomb Strike item. It keeps the item's health in ItemData, drives its
 * health bar, turns on smoke columns as health falls past the view's thresholds, and runs an
 * optional countdown timer. Clicking the item or its health bar dispatches a hit signal that
 * carries this mediator. Other code then calls back into it for a strike location, health changes,
 * smoke updates and destruction. InitializeItem must run before any other method, because it sets
 * ItemData and the health bar. When the timer ends or the item is destroyed, clicks are
 * unsubscribed, the timer is disposed and push notifications are rescheduled.
 */
using System;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Managers.MiniGames.BombStrike;
using PirateKings.Framework.Services.MiniGame.BombStrike;
using PirateKings.Framework.Services.Timers;
using PirateKings.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using RSG;
using UnityEngine;
using MideRel;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators.MiniGames.BombStrike
{
    public class DamageableItemMediator : Mediator
    {
        #region Dependencies

        [Inject]
        public DamageableItemView ItemView { get; set; }

        [Inject]
        public BombStrikeHitItemSignal BombStrikeHitItemSignal { get; set; }

        [Inject]
        public IBombStrikeUiComponentsService BombStrikeUiComponentsService { get; set; }

        [Inject]
        public ITimersService TimersService { get; set; }

        [Inject]
        public IBombStrikeMiniGameManager BombStrikeMiniGameManager { get; set; }
        
        #endregion

        #region Properties

        /// <summary>
        /// Set by InitializeItem; the public methods below read it without checking for null.
        /// </summary>
        public ItemData ItemData { get; private set; }

        /// <summary>
        /// Comes from the init data. UpdateItemHealth and UpdateHealthBarTimer tolerate null, but
        /// InitializeHealthBarView and InitiateTimer do not.
        /// </summary>
        private HealthBarView _healthBarView;
        private ITimerObject _timerObject;
        /// <summary>
        /// Number of smoke columns already on. CheckIfShouldActivateSmoke compares it with the
        /// count each threshold needs (index + 1).
        /// </summary>
        private int _numberOfDamagedSmokeColumnsActive;
        
        #endregion
        
        #region Public Methods

        public void InitializeItem(DamageableItemInitData initData)
        {
            ItemData = initData.ItemData;
            // The timer must be stored before the health bar is set up, because
            // InitializeHealthBarView shows or hides the timer based on _timerObject.
            InitializeTimer(initData.Timer);
            InitializeHealthBarView(initData);
            InitializeItemView();
            SubscribeToOnButtonClick();
        }

        public Transform GetBombStrikeLocation()
        {
            // Only picks a location. The smoke column count goes up only in
            // UpdateDamagedItemState.
            var shouldActivateSmoke = CheckIfShouldActivateSmoke();

            var strikeLocation =  shouldActivateSmoke
                ? ItemView.GetBombStrikeLocationThatCorespondsToSmokeColumn()
                : ItemView.GetRandomBombStrikeLocation();

            return strikeLocation;
        }

        public Transform GetHealthBarPivotInWorldSpace()
        {
            var pivot = ItemView.GetHealthBarPivotInWorldSpace();
            return pivot;
        }

        public void PlayItemHitFx()
        {
            ItemView.PlayItemHitFx();
        }

        public void UpdateDamagedItemState()
        {
            // Turns on at most one more column per call, even if health fell past several
            // thresholds.
            var shouldActivateSmoke = CheckIfShouldActivateSmoke();

            if (shouldActivateSmoke)
            {
                ActivateSmoke();
            }
        }

        /// <summary>
        /// Clicks and the timer are torn down before the view changes state. The returned promise
        /// is the view's sinking animation for moveable items and its destroyed state otherwise.
        /// </summary>
        public IPromise HandleItemDestroyed()
        {
            UnsubscribeFromOnButtonClicked();
            DisposeOfTimer();
            ItemData.UpdateCurrentHp(0);
            ItemView.TurnOffSmokeColumnFx();
            BombStrikeMiniGameManager.ReschedulePushNotifications();
            
            return ItemData.IsItemMoveable() 
                ? ItemView.SetItemToSinkingState() 
                : ItemView.SetItemToDestroyedState();
        }

        public void UpdateItemHealth(int itemHealth)
        {
            ItemData.UpdateCurrentHp(itemHealth);

            if (_healthBarView == null)
            {
                return;
            }

            _healthBarView.PlayUpdateHealthAnimation(ItemData.ItemHealthNormalized);
        }

        /// <summary>
        /// Adds the damage back onto the current health. For example, 40 health after undoing 15
        /// damage becomes 55, and the bar animates to match.
        /// </summary>
        public void UndoItemDamage(int damageDealt)
        {
            var itemHealth = ItemData.CurrentHp + damageDealt;
            UpdateItemHealth(itemHealth);
        }

        /// <summary>
        /// With no timer and time left, starts a new timer. With a timer, resyncs it. With no timer
        /// and zero or negative time, only the data is updated.
        /// </summary>
        public void SyncTimer(int remainingSeconds)
        {
            ItemData.UpdateRemainingTime(remainingSeconds);

            if (_timerObject == null && remainingSeconds > 0)
            {
                InitiateTimer(remainingSeconds);
            }
            else if (_timerObject != null)
            {
                _timerObject.SyncTimer((ulong) remainingSeconds);
            }
        }

        #endregion
        
        #region Private Methods

        /// <summary>
        /// Assumes _healthBarView is set, because it shows the timer immediately.
        /// </summary>
        private void InitiateTimer(int remainingSeconds)
        {
            var timerObject = TimersService.RunTimerFor((ulong) remainingSeconds);
            InitializeTimer(timerObject);
            _healthBarView.ShowTimer();
            UpdateHealthBarTimer(remainingSeconds);
            BombStrikeMiniGameManager.ReschedulePushNotifications();
        }

        private void ActivateSmoke()
        {
            ItemView.TurnOnSmokeColumnAfterBombStrike();
            _numberOfDamagedSmokeColumnsActive++;
        }

        private void InitializeHealthBarView(DamageableItemInitData initData)
        {
            _healthBarView = initData.HealthBarView;
            _healthBarView.SetFillHealthBar(initData.ItemData.ItemHealthNormalized);

            if (_timerObject == null)
            {
                _healthBarView.HideTimer();
                return;
            }

            _healthBarView.ShowTimer();
        }

        private void SubscribeToOnButtonClick()
        {
            // Removing before adding keeps a repeat InitializeItem call from attaching the handler
            // twice.
            _healthBarView.ButtonPressed -= OnButtonClicked;
            _healthBarView.ButtonPressed += OnButtonClicked;

            ItemView.ButtonPressed -= OnButtonClicked;
            ItemView.ButtonPressed += OnButtonClicked;
        }

        private void InitializeItemView()
        {
            ItemView.InitDamageableItem();
            InitializeSmoke();
            TurnOffRegenerateItemFx();
        }
        
        /// <summary>
        /// Scans the thresholds from last to first and turns on index + 1 columns at the first
        /// threshold at or above the health. For example, with thresholds {0.75, 0.5, 0.25} and
        /// health 0.4, index 2 fails, index 1 matches, and two columns start.
        /// </summary>
        private void InitializeSmoke()
        {
            var itemHealth = ItemData.ItemHealthNormalized;

            for(var index = ItemView.SmokeColumnHealthActivationPoints.Length - 1; index >= 0; index--)
            {
                var healthActivationPoint = ItemView.SmokeColumnHealthActivationPoints[index];
                var shouldActivateSmoke = itemHealth <= healthActivationPoint;

                if (shouldActivateSmoke)
                {
                    var numberOfSmokeColumnsActive = index + 1;
                    ItemView.TurnOnMutlipulSmokeColumnsFxOnInit(numberOfSmokeColumnsActive);
                    _numberOfDamagedSmokeColumnsActive = numberOfSmokeColumnsActive;

                    break;
                }
            }
        }

        private void OnButtonClicked()
        {
            TraceLogItemClicked();
            var hitItemData = new BombStrikeHitItemData(this);
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.BombStrikeBombCounterLocked);
            BombStrikeHitItemSignal.Dispatch(hitItemData);
        }

        private void TraceLogItemClicked()
        {
            var message = $"BombStrike item clicked: type - {ItemData.Type}, id - {ItemData.Id}, location - {(int)ItemData.LocationId}, RemainingTimeSeconds - {ItemData.RemainingTimeSeconds}";

            JellyServiceLocator.TraceLogManager.WriteEntry(message);
        }

        /// <summary>
        /// Scans the thresholds from first to last. It returns true at the first threshold the
        /// health is at or below, as long as fewer than index + 1 columns are on. For example, with
        /// {0.75, 0.5, 0.25}, one column on and health 0.45, index 0 is skipped because 1 is not
        /// less than 1, and index 1 returns true.
        /// </summary>
        private bool CheckIfShouldActivateSmoke()
        {
            var itemHealth = ItemData.ItemHealthNormalized;
            var shouldActivateSmoke = false;
            
            for(var index = 0; index < ItemView.SmokeColumnHealthActivationPoints.Length; index++)
            {
                var healthActivationPoint = ItemView.SmokeColumnHealthActivationPoints[index];
                var smokeColumAlreadyActivatedForActivationPoint = index + 1;
                shouldActivateSmoke = itemHealth <= healthActivationPoint && _numberOfDamagedSmokeColumnsActive < smokeColumAlreadyActivatedForActivationPoint;

                if (shouldActivateSmoke)
                {
                    break;
                }
            }

            return shouldActivateSmoke;
        }

        private void InitializeTimer(ITimerObject timer)
        {
            // A null timer leaves any existing _timerObject in place.
            if (timer == null)
            {
                return;
            }

            _timerObject = timer;
            _timerObject.Tick += OnTimerTick;
            _timerObject.Ended += OnTimerEnded;
        }

        private void OnTimerEnded()
        {
            UnsubscribeFromOnButtonClicked();
            DisposeOfTimer();
            BombStrikeMiniGameManager.ReschedulePushNotifications();

            // The health bar is destroyed only after its hide animation finishes.
            BombStrikeUiComponentsService.HideHealthBar(ItemData.Id).Then(() =>
            {
                BombStrikeUiComponentsService.UnRegisterAndDestroyHealthBar(ItemData.Id);
            });

            // Only non-moveable items play the regenerate effect. Moveable items leave on their
            // location's own timer.
            if (!ItemData.IsItemMoveable())
            {
                TurnOnRegenerateItemFx();
            }
        }

        private void TurnOnRegenerateItemFx()
        {
            UnsubscribeFromOnButtonClicked();
            ItemView.PlayItemRegenerateFx();
            ItemView.TurnOffSmokeColumnFx();
        }

        private void TurnOffRegenerateItemFx()
        {
            ItemView.TurnOffItemRegenerateFx();
            ItemView.ShowDamageableItem();
        }

        private void OnTimerTick(ulong time)
        {
            // The tick value is cast from ulong to int for ItemData and the health bar text.
            var remainingTime = (int)time;
            ItemData.UpdateRemainingTime(remainingTime);
            UpdateHealthBarTimer(remainingTime);
        }

        private void UpdateHealthBarTimer(int time)
        {
            if (_healthBarView == null)
            {
                return;
            }
            
            _healthBarView.UpdateTimer(time);
        }

        /// <summary>
        /// Unity calls this when the object is destroyed, so click handlers and the timer do not
        /// outlive the mediator.
        /// </summary>
        private void OnDestroy()
        {
            UnsubscribeFromOnButtonClicked();
            DisposeOfTimer();
        }

        private void UnsubscribeFromOnButtonClicked()
        {
            if (_healthBarView != null)
            {
                _healthBarView.ButtonPressed -= OnButtonClicked;
            }

            // ItemView is injected, so it is not null-checked like the health bar.
            ItemView.ButtonPressed -= OnButtonClicked;
        }

        private void DisposeOfTimer()
        {
            if (_timerObject == null)
            {
                return;
            }

            // Handlers are detached before Dispose, and the field is cleared so SyncTimer can
            // start a new timer later.
            _timerObject.Tick -= OnTimerTick;
            _timerObject.Ended -= OnTimerEnded;

            _timerObject.Dispose();
            _timerObject = null;
        }

        #endregion

    }
}
