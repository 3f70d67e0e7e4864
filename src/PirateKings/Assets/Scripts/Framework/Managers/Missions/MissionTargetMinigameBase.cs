/*
 * Shared base for mission target minigame views. Subclasses call its helpers to subscribe to
 * Android back and mission-timer-end events, report errors to the log and Crashlytics, and lock or
 * unlock input. When the mission timer ends, it shows the mission-end popup. Once that popup
 * closes, it sends the player to the main scene tagged with the subclass's TargetMinigameType.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.Services;
using PirateKings.Input;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
    public abstract class MissionTargetMinigameBase : View
    {
        [Inject]
        public AndroidInputManager AndroidInputManager { get; set; }
        
        [Inject]
        public MissionTimerEndedSignal MissionTimerEndedSignal { get; set; }
        
        [Inject]
        public IPopupManager PopupManager { get; set; }

        [Inject]
        public GoToMainSceneFromTargetSignal GoToMainSceneFromTargetSignal { get; set; }
        
        [Inject]
        public ILegacyInputManager InputManager { get; set; }

        private InputLockObject _inputLock;

        protected abstract MissionTargetType TargetMinigameType { get; }
        protected abstract void TransitionToMissionCardScene();

        protected void SubscribeToAndroidEvents()
        {
            AndroidInputManager.OnClosePopup -= OnAndroidBackButtonClick;
            AndroidInputManager.OnClosePopup += OnAndroidBackButtonClick;
        }

        protected void UnSubscribeFromAndroidEvents()
        {
            AndroidInputManager.OnClosePopup -= OnAndroidBackButtonClick;
        }

        protected void SubscribeToMissionTimerEnd()
        {
            MissionTimerEndedSignal.RemoveListener(OnMissionTimerEnded);
            MissionTimerEndedSignal.AddListener(OnMissionTimerEnded);
        }

        protected void UnsubscribeFromMissionTimerEnd()
        {
            MissionTimerEndedSignal.RemoveListener(OnMissionTimerEnded);
        }

        protected void ReportError(string failMessage, string failReason)
        {
            Debugger.Log(failMessage, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            // The same message goes to the debug log and to Crashlytics, with the reason string as
            // the failure label.
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Missions, failReason, failMessage);
        }

        private bool OnAndroidBackButtonClick()
        {
            // Returns true and does nothing else.
            return true;
        }

        private void OnMissionTimerEnded()
        {
            // Unsubscribing first means a repeated timer signal can't open a second popup.
            UnsubscribeFromMissionTimerEnd();
            var popupData = new MissionTimerEndedPopupData(PopupTrigger.Target, OnTimerEndedPopupClosed);
            PopupManager.ShowPopup(PopupNamesType.MissionEnd, popupData);
        }

        private void OnTimerEndedPopupClosed()
        {
            GoToMainSceneFromTargetSignal.Dispatch(TargetMinigameType);
        }

        protected void LockInput()
        {
            // Only one lock handle is kept: a second LockInput before UnlockInput overwrites the
            // first, and UnlockInput releases only the latest.
            _inputLock = InputManager.LockInput(new InputLockRequest(InputMode.None, "Mission Target", "Mission Target Lock Input", shouldShowLoaderIcon: false));
        }

        protected void UnlockInput()
        {
            // Passes the stored handle, which is null until LockInput has run.
            InputManager.UnlockInput(_inputLock);
        }
    }
}
