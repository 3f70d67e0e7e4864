/*
 * Keeps the bomb counter widget in step with the bomb balance from the bomb strike service, using
 * a private counter state that decides how clicks and fuse particles behave. OnRegister registers
 * the counter's world transform with the positioning service, subscribes to view clicks, signals,
 * side-menu and transition events, and then runs Initialize. OnRemove undoes each of these and
 * clears the transform. Below the required island level the counter is locked and no balance is
 * fetched. Otherwise it waits for the server balance and becomes disabled on failure, or available
 * or full on success, with later balances arriving from the unlock signal, the played-game signal
 * and animated bombs reaching the counter.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Positioning;
using PirateKings.Framework.Signals.BombStrike;
using PirateKings.Framework.Signals.MiniGames;
using PirateKings.GUI.MainMenu;
using strange.extensions.mediation.impl;
using System;
using PirateKings.Utils;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Assets.Scripts.Utils;
using UnityEngine;
using MideRel;

namespace PirateKings.Assets.Scripts.Framework.Mediators.MiniGames.BombStrike
{
    public class BombsCounterMediator : Mediator
    {
        /// <summary>
        /// Seconds to wait after an animated bomb lands before the counter state is recomputed.
        /// </summary>
        private const float DELAY_UNTILL_COUNTER_STATE_UPDATE = 0.1f;

        #region Injected

        [Inject]
        public BombsCounterView View { get; set; }

        [Inject]
        public IBombStrikeService BombStrikeService { get; set; }

        [Inject]
        public UpdateBombStrikeVisualBalanceSignal UpdateBombStrikeVisualBalanceSignal { get; set; }

        [Inject]
        public BombStrikeMiniGamePlayedSignal BombStrikeMiniGamePlayedSignal { get; set; }

        [Inject]
        public IGameElementsPositionService ElementsPositions { get; set; }

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public TransitionManager TransitionManager { get; set; }

        [Inject]
        public HideBombsIndicatorSignal HideBombsIndicatorSignal { get; set; }

        [Inject]
        public UnlockBombStrikeFeatureSignal UnlockBombStrikeFeatureSignal { get; set; }

        #endregion

        /// <summary>
        /// Holds None until Initialize sets Locked or WaitingForServerResponse; the click and
        /// particle handlers read it.
        /// </summary>
        private CounterState _counterState;

        public override void OnRegister()
        {
            base.OnRegister();
            ElementsPositions.SetBombsCounterTransform(View.CounterButtonWorldTransform);
            View.BombClicked += OnViewBombClicked;
            View.WoodPanelClicked += OnViewWoodPanelClicked;
            UpdateBombStrikeVisualBalanceSignal.AddListener(OnAnimatedBombReachedCounter);
            HideBombsIndicatorSignal.AddListener(DisableFuzeParticles);
            BombStrikeMiniGamePlayedSignal.AddListener(OnBombStrikePlayed);
            SubscribeToGameEvents();
            SubscribeToOnMainMenuEvents();
            SubscribeToOnTransitionManagerEvents();
            Initialize();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ElementsPositions.SetBombsCounterTransform(null);
            View.BombClicked -= OnViewBombClicked;
            View.WoodPanelClicked -= OnViewWoodPanelClicked;
            UpdateBombStrikeVisualBalanceSignal.RemoveListener(OnAnimatedBombReachedCounter);
            BombStrikeMiniGamePlayedSignal.RemoveListener(OnBombStrikePlayed);
            HideBombsIndicatorSignal.RemoveListener(DisableFuzeParticles);
            UnsubscribeFromGameEvents();
            UnSubscribeFromOnMainMenuEvents();
            UnSubscribeFromOnTransitionManagerEvents();
        }

        /// <summary>
        /// The bar is hidden and the state marked as waiting before the request, so clicks during
        /// the request match neither click switch and give only the click sound. A failed request
        /// disables the counter. On success, InitializeCounterView fills the labels, shows the bar
        /// and sets the state.
        /// </summary>
        private void Initialize()
        {
            if (!BombStrikeService.HasReachedMinIslandLevel)
            {
                View.MinIslandLevelRequired = BombStrikeService.MinIslandLevelRequired;
                SetLockedCounter();
                return;
            }
            View.HideCounterBar();
            _counterState = CounterState.WaitingForServerResponse;

            BombStrikeService
                .GetBombsBalance()
                .Catch(OnFail)
                .Done(InitializeCounterView);
        }

        private void InitializeCounterView(BombStrikeBalanceData bombsBalanceData)
        {
            View.SetBombCounterLabels(bombsBalanceData);
            View.DisplayCounterBar();
            SetCounterState(bombsBalanceData);
        }

        private void SetLockedCounter()
        {
            _counterState = CounterState.Locked;
            View.SetLockedCounter();
        }

        private void SetCounterDisabled()
        {
            _counterState = CounterState.Disabled;
            View.SetDisabledCounter();
        }

        private void OnFail(Exception exception)
        {
            SetCounterDisabled();
        }

        /// <summary>
        /// A null balance is logged and disables the counter. Otherwise the state is Available
        /// while below the maximum and Full at or above it: 3 of 5 gives Available, while 5 of 5 or
        /// 6 of 5 gives Full. Only Full uses the double-bar panel.
        /// </summary>
        private void SetCounterState(BombStrikeBalanceData bombBalanceData)
        {
            if (bombBalanceData == null)
            {
                const string exceptionMessage = "Bomb balance data is null";
                LogFailure(new Exception(exceptionMessage));
                SetCounterDisabled();
                return;
            }

            _counterState = bombBalanceData.CurrentBombsAmount < bombBalanceData.MaxBombsAmount
                ? CounterState.Available
                : CounterState.Full;

            bool isDoubleBarPanel = _counterState == CounterState.Full;

            View.SetCounterVisualState(isDoubleBarPanel);
        }

        /// <summary>
        /// True always turns the fuse particles off. False turns them back on only when the counter
        /// is Full, so a counter in any other state stays without particles.
        /// </summary>
        private void DisableFuzeParticles(bool shouldDisable)
        {
            if (shouldDisable)
            {
                View.TurnOffFuzeParticles();
            }
            else if (_counterState == CounterState.Full)
            {
                View.TurnOnFuzeParticles();
            }
        }

        private void SubscribeToGameEvents()
        {
            UnlockBombStrikeFeatureSignal.AddListener(OnFeatureUnlocked);
        }

        private void SubscribeToOnMainMenuEvents()
        {
            JellyServiceLocator.MainMenuInterface.SideMenuStateChanged -= OnSideMenuStateChanged;
            JellyServiceLocator.MainMenuInterface.SideMenuStateChanged += OnSideMenuStateChanged;
        }

        private void SubscribeToOnTransitionManagerEvents()
        {
            TransitionManager.OnTransitionStart -= OnTransitionStart;
            TransitionManager.OnTransitionStart += OnTransitionStart;
            TransitionManager.OnTransitionEnd -= OnTransitionEnd;
            TransitionManager.OnTransitionEnd += OnTransitionEnd;
        }

        private void UnsubscribeFromGameEvents()
        {
            UnlockBombStrikeFeatureSignal.RemoveListener(OnFeatureUnlocked);
        }

        private void UnSubscribeFromOnMainMenuEvents()
        {
            JellyServiceLocator.MainMenuInterface.SideMenuStateChanged -= OnSideMenuStateChanged;
        }

        private void UnSubscribeFromOnTransitionManagerEvents()
        {
            TransitionManager.OnTransitionStart -= OnTransitionStart;
            TransitionManager.OnTransitionEnd -= OnTransitionEnd;
        }

        private void OnFeatureUnlocked(BombStrikeBalanceData bombsBalanceData)
        {
            View.SetBombCounterLabels(bombsBalanceData);
            SetCounterState(bombsBalanceData);
        }

        /// <summary>
        /// The gap is measured against the count the view shows now. For example, with the view at
        /// 3, a new amount of 5, a max of 5 and state Available, the gap is 2 and 3 + 2 reaches 5,
        /// so the counter bounces; with a new amount of 4 it only pulses. A gap of zero or less
        /// does nothing except bounce when already Full. The state is recomputed only after the
        /// short delay, so the checks above use the state from before this arrival.
        /// </summary>
        private void OnAnimatedBombReachedCounter(BombStrikeBalanceData data)
        {
            var animatedBombCountLeft = data.CurrentBombsAmount - View.CurrentBombsCount;

            if (animatedBombCountLeft <= 0)
            {
                if (_counterState == CounterState.Full)
                {
                    View.BounceCounter();
                }
                return;
            }

            if (_counterState == CounterState.Available && (View.CurrentBombsCount + animatedBombCountLeft >= data.MaxBombsAmount))
            {
                View.BounceCounter();
            }
            else
            {
                View.PulseCounter();
            }

            View.PlayPointsConsumed(View.CurrentBombsCount, data.CurrentBombsAmount);

            CoroutineService.WaitFor(DELAY_UNTILL_COUNTER_STATE_UPDATE)
                .Then(() => SetCounterState(data))
                .Catch(LogFailure);
        }

        /// <summary>
        /// Fetches the balance again after a game is played and applies labels, then state, then
        /// fuse particles, each step receiving the fetched balance. A failure anywhere in the chain
        /// is logged.
        /// </summary>
        private void OnBombStrikePlayed()
        {
            BombStrikeService
                .GetBombsBalance()
                .Then(balanceData =>
                {
                    View.SetBombCounterLabels(balanceData);
                })
                .Then(balanceData =>
                {
                    SetCounterState(balanceData);
                })
                .Then(balanceData =>
                {
                    TurnOnFuzeParticles(balanceData);
                })
                .Catch(LogFailure);
        }

        /// <summary>
        /// Uses the same at-or-above-max rule that makes the state Full, but reads the balance
        /// directly instead of _counterState.
        /// </summary>
        private void TurnOnFuzeParticles(BombStrikeBalanceData balanceData)
        {
            if (balanceData.CurrentBombsAmount >= balanceData.MaxBombsAmount)
            {
                View.TurnOnFuzeParticles();
            }
        }

        /// <summary>
        /// Locked and disabled counters give the unavailable feedback. None and
        /// WaitingForServerResponse do nothing beyond the click sound.
        /// </summary>
        private void OnViewBombClicked()
        {
            AudioManager.Instance.PlayFX(AudioManager.SoundFXType.UIClick);
            switch (_counterState)
            {
                case CounterState.Disabled:
                case CounterState.Locked:
                    View.OnClickWhenUnavailable();
                    break;

                case CounterState.Available:
                case CounterState.Full:
                    View.TurnOffFuzeParticles();
                    View.OnClickWhenCounterIsAvailable();
                    break;
            }
        }

        /// <summary>
        /// Only an available or full counter reacts; unlike the bomb, the panel gives no
        /// unavailable feedback.
        /// </summary>
        private void OnViewWoodPanelClicked()
        {
            AudioManager.Instance.PlayFX(AudioManager.SoundFXType.UIClick);
            switch (_counterState)
            {
                case CounterState.Available:
                case CounterState.Full:
                    View.TurnOffFuzeParticles();
                    View.OnClickWhenCounterIsAvailable();
                    break;
            }
        }

        /// <summary>
        /// Particles go off whenever a transition leaves the main menu, whatever its destination.
        /// </summary>
        private void OnTransitionStart(TransitionManager.TransitionState from, TransitionManager.TransitionState to, float animationLength)
        {
            if (from == TransitionManager.TransitionState.MainMenu)
            {
                View.TurnOffFuzeParticles();
            }
        }

        /// <summary>
        /// Turns the particles on when a transition ends on the main menu with the tab visible,
        /// without checking _counterState.
        /// </summary>
        private void OnTransitionEnd(TransitionManager.TransitionState endState)
        {
            var isTabVisible = JellyServiceLocator.MainMenuInterface.IsTabVisible;

            if (endState == TransitionManager.TransitionState.MainMenu && isTabVisible)
            {
                View.TurnOnFuzeParticles();
            }
        }

        /// <summary>
        /// On close, the particles come back only while the main menu is the current transition
        /// state and the tab is not visible. TabHidden and SideMenuOpened switch them off, and
        /// other states change nothing.
        /// </summary>
        private void OnSideMenuStateChanged(MainMenuState state)
        {
            var isTabVisible = JellyServiceLocator.MainMenuInterface.IsTabVisible;

            switch (state)
            {
                case MainMenuState.Closed:
                    if (TransitionManager.CurrentState == TransitionManager.TransitionState.MainMenu
                        && !isTabVisible)
                    {
                        View.TurnOnFuzeParticles();
                    }
                    break;

                case MainMenuState.TabHidden:
                case MainMenuState.SideMenuOpened:
                    View.TurnOffFuzeParticles();
                    break;
            }
        }

        /// <summary>
        /// Each failure goes both to the local debugger at error level and to a Crashlytics custom
        /// log under the bomb strike type.
        /// </summary>
        private void LogFailure(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.MiniGameBombStrike, "BombsCounterMediatorError", exception.Message);
        }

        /// <summary>
        /// None is the default value, held before Initialize runs.
        /// </summary>
        private enum CounterState
        {
            None,
            WaitingForServerResponse,
            Disabled,
            Locked,
            Available,
            Full,
        }
    }
}
