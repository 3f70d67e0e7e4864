/*
 * Controls the on-screen mission indicator. On registration it loads the active mission, binds its
 * timer to the countdown display, and listens for clicks and for the mission timer ended, end
 * mission and start next mission signals. A missing or expired mission, or a failed load, drops
 * all subscriptions and destroys the indicator. Clicks are ignored during attack or steal states
 * and while a transition runs. Otherwise a click opens the mission scene, or, once time is up, the
 * mission end popup, whose closing dispatches the mission end handling.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.Views.Missions;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Timers;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Missions;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Missions
{
    public class MissionsIndicatorMediator : Mediator
    {
        [Inject] public MissionsIndicatorView View { get; set; }
        [Inject] public TransitionManager TransitionManager { get; set; }
        [Inject] public LoadMissionSceneSignal LoadMissionSceneSignal { get; set; }
        [Inject] public MissionTimerEndedSignal MissionTimerEndedSignal { get; set; }
        [Inject] public HandleMissionEndSignal HandleMissionEndSignal { get; set; }
        [Inject] public StartNextMissionSignal StartNextMissionSignal { get; set; }
        [Inject] public EndMissionSignal EndMissionSignal { get; set; }
        [Inject] public IMissionsService MissionService { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }
        
        /// <summary>
        /// Timer of the active mission, kept so the tick handler can be attached and detached; null
        /// until the mission loads.
        /// </summary>
        private ITimerObject _timer;
        /// <summary>
        /// Set when the timer ended signal arrives and cleared when a new timer is bound; it
        /// switches clicks from loading the scene to showing the end popup.
        /// </summary>
        private bool _timeIsUp;
        
        /// <summary>
        /// Initialize only starts the asynchronous mission lookup, so _timer may still be null when
        /// ticks are subscribed here; InitiateMissionTimer binds them again once the mission
        /// arrives.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            Initialize();
            SubscribeToViewEvents();
            SubscribeToTimerEvents();
            SubscribeToMissionTimerEnd();
            SubscribeToEndMission();
            SubscribeToStartNextMission();
        }

        /// <summary>
        /// Runs on StartNextMissionSignal. Each subscribe step removes its handler before adding
        /// it, so rerunning OnRegister does not double any handler and the indicator follows the
        /// next mission's timer.
        /// </summary>
        private void Restart()
        {
            OnRegister();
        }
        
        private void SubscribeToViewEvents()
        {
            View.Click -= OnIndicatorClick;
            View.Click += OnIndicatorClick;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.Click -= OnIndicatorClick;
        }

        private void SubscribeToTimerEvents()
        {
            if (_timer == null)
            {
                return;
            }

            _timer.Tick -= OnTimerTick;
            _timer.Tick += OnTimerTick;
        }

        /// <summary>
        /// Also detaches the timer ended listener, so after OnTimerEnded the indicator stops
        /// hearing that signal until it subscribes again.
        /// </summary>
        private void UnsubscribeFromTimerEvents()
        {
            if (MissionTimerEndedSignal != null)
            {
                MissionTimerEndedSignal.RemoveListener(OnTimerEnded);
            }
            if (_timer == null) 
            {
                return;
            }
            _timer.Tick -= OnTimerTick;
        }

        private void OnIndicatorClick()
        {
            if (TransitionManager.CurrentState == global::TransitionManager.TransitionState.Attack || 
                TransitionManager.CurrentState == global::TransitionManager.TransitionState.Steal || 
                TransitionManager.IsTransitioning)
            {
                return;
            }
            
            if (_timeIsUp)
            {
                // The timer end listener is dropped before the end popup is shown.
                UnsubscribeFromMissionTimerEnd();
                
                var data = new MissionTimerEndedPopupData(PopupTrigger.Session, OnTimerEndedPopupClosed);
                PopupManager.ShowPopup(PopupNamesType.MissionEnd, data);
                return;
            }
            
            LoadMissionSceneSignal.Dispatch(MissionTriggerSource.NavButton);
        }

        private void OnTimerEndedPopupClosed()
        {
            HandleMissionEndSignal.Dispatch();
        }

        private void SubscribeToMissionTimerEnd()
        {
            MissionTimerEndedSignal.RemoveListener(OnTimerEnded);
            MissionTimerEndedSignal.AddListener(OnTimerEnded);
        }

        private void UnsubscribeFromMissionTimerEnd()
        {
            MissionTimerEndedSignal.RemoveListener(OnTimerEnded);
        }

        private void SubscribeToEndMission()
        {
            EndMissionSignal.RemoveListener(DestroyIndicator);
            EndMissionSignal.AddListener(DestroyIndicator);
        }

        private void UnsubscribeFromEndMission()
        {
            EndMissionSignal.RemoveListener(DestroyIndicator);
        }
        
        private void SubscribeToStartNextMission()
        {
            StartNextMissionSignal.RemoveListener(Restart);
            StartNextMissionSignal.AddListener(Restart);
        }
        
        private void UnsubscribeFromStartNextMission()
        {
            StartNextMissionSignal.RemoveListener(Restart);
        }

        private void Initialize()
        {
            // Errors from the lookup, or thrown inside SetupMissionIndicator, are logged and
            // remove the indicator.
            MissionService.GetActiveMission().Then(activeMissionData => SetupMissionIndicator(activeMissionData)).Catch(e =>
            {
                Debugger.Log("Failed to initialize Mission indicator",
                    Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                DestroyIndicator();
            });
        }

        private void SetupMissionIndicator(ActiveMissionData activeMissionData)
        {
            // Zero or negative remaining seconds counts as expired, so a mission with 0 seconds
            // left removes the indicator instead of showing a timer.
            if (activeMissionData == null || activeMissionData.RemainingTimeInSeconds <= 0)
            {
                DestroyIndicator();
                return;
            }
            
            InitiateMissionTimer(activeMissionData);
        }
        
        private void InitiateMissionTimer(ActiveMissionData mission)
        {
            _timer = mission.MissionTimer;
            _timeIsUp = false;
            SubscribeToTimerEvents();
        }

        private void OnTimerTick(ulong remainingTime)
        {
            // Remaining time is cast from ulong to int for display.
            View.UpdateTimer((int) remainingTime);
        }

        private void OnTimerEnded()
        {
            _timeIsUp = true;
            View.SetTimerEnded();
            UnsubscribeFromTimerEvents();
        }

        /// <summary>
        /// Every subscription is dropped before the view object is destroyed, so no handler is left
        /// attached to the destroyed view.
        /// </summary>
        private void DestroyIndicator()
        {
            UnsubscribeFromViewEvents();
            UnsubscribeFromTimerEvents();
            UnsubscribeFromMissionTimerEnd();
            UnsubscribeFromEndMission();
            UnsubscribeFromStartNextMission();
            
            UnityEngine.Object.Destroy(View.gameObject);
        }
    }
}
