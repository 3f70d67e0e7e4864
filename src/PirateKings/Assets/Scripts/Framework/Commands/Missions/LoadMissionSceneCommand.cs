/*
 * Opens the mission card. It locks global input and shows a loader, fetches the mission card data,
 * then runs one long promise chain. That chain binds the active mission, loads its asset bundle,
 * binds the card data, waits on the intro signal, loads the card scene, initializes and opens the
 * card, saves the opened flag, sends analytics and hands input to the mission card manager. The
 * input lock, GUI raycasts and the input manager flag are shared state: OnFailed restores all
 * three, while OnSuccess only releases the lock. The remaining mission time is cached partway
 * through the chain for the analytics event near its end.
 */
using strange.extensions.command.impl;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Input;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.injector.api;
using System;
using MideRel;
using PirateKings.Game.Missions;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Game.Gameplay;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Utils;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    public class LoadMissionSceneCommand : Command
    {
        [Inject]
        public IPopupManager PopupManager { get; set; }
        
        [Inject] 
        public ILegacyInputManager InputManager { get; set; }
        
        [Inject] 
        public IMissionsService MissionsService { get; set; }
        
        [Inject]
        public ICoroutineService CoroutineService { get; set; }
        
        [Inject]
        public IGameCameraService CameraService { get; set; }
        
        [Inject]
        public IGuiRaycastService GuiRaycastService { get; set; }

        [Inject]
        public IMissionBundleLoader MissionBundleLoader { get; set; }

        [Inject] 
        public ShowMissionIntroSignal ShowMissionIntroSignal { get; set; }
        
        /// <summary>
        /// Read from the service locator on every access instead of through injection.
        /// </summary>
        private IMissionCardManager MissionCardManager
        {
            get { return JellyServiceLocator.MissionCardManager; }
        }

        private ICrossContextInjectionBinder InjectionBinder { get; set; }

        /// <summary>
        /// Handle returned by the input manager's lock call; UnlockInput passes it back, so Execute
        /// must set it before any unlock happens.
        /// </summary>
        private InputLockObject _inputLock;

        private const float DELAY_AFTER_SCENE_LOAD = 0.5f;
        
        /// <summary>
        /// Zero until CacheActiveMissionRemainingTime runs; SendAnalytics reports this value.
        /// </summary>
        private int _missionRemainingTime;
        /// <summary>
        /// Passed to MissionCardManager.Initialize and reported as a string in analytics.
        /// </summary>
        private readonly MissionTriggerSource _triggerSource;
        
        [Construct]
        public LoadMissionSceneCommand(ICrossContextInjectionBinder injectionBinder, MissionTriggerSource triggerSource)
        {
            InjectionBinder = injectionBinder;
            _triggerSource = triggerSource;
        }
        
        public override void Execute()
        {
            // Retain keeps the command alive until OnSuccess or OnFailed ends it.
            Retain();
            LockInput(InputMode.None, "Load Mission Card");
            PopupManager.ShowLoader();

            // A request error goes straight to OnFailed, skipping the debugger log and crash
            // report that OnCaughtException adds.
            MissionsService.GetMissionCardData()
                .Catch(OnFailed)
                .Done(LoadMissionCardScene);
        }

        private IPromise ShowFirstTimeIntroPopup()
        {
            // The signal carries this promise, and the chain continues only once the intro handler
            // settles it; a rejection reaches OnCaughtException.
            var attach = new Promise();
            
            var triggerData = new ShowMissionIntroSignalData()
            {
                ForceRetryLoadAssetBundle = false, OnCompletedPromise = attach
            };
            
            ShowMissionIntroSignal.Dispatch(triggerData);

            return attach;
        }

        private void LoadMissionCardScene(MissionCardData missionCardData)
        {
            // Both values are read before the chain runs. The opened-once flag must be read before
            // SaveMissionCardOpenedLocalState overwrites it, so that OpenMissionCard sees the
            // earlier state.
            var currentTargetIndex = missionCardData.GetCurrentTargetIndex();
            var wasMissionCardOpenedOnce = missionCardData.GetMissionCardOpenedLocalState();

            // GUI raycasts and the input manager stay off for the whole load; only OnFailed turns
            // them back on.
            GuiRaycastService.DisableAllGuiRaycastGroups();
            InputManager.Enabled = false;
            
            // Order matters here. The active mission is bound and its time cached before the
            // bundle load uses its id and version, and the card data is bound before the scene
            // loads. The card manager locks input after the scene loads and unlocks it only after
            // the card opens and analytics are sent. Other cameras are disabled last.
            MissionsService.GetActiveMission()
                .Then(BindActiveMissionData)
                .Then(CacheActiveMissionRemainingTime)
                .Then((activeMissionData) => MissionBundleLoader.LoadMissionAssets(activeMissionData.AssetBundleId, activeMissionData.AssetBundleVersion, false))
                .Then(missionVisualData => BindMissionCardData(missionCardData, missionVisualData))
                .Then(ShowFirstTimeIntroPopup)
                .Then(() => PirateKingsSceneManager.LoadScene(10))
                .Then(() => { MissionCardManager.LockInput(); })
                .Then(DelayAfterSceneLoading)
                .Then(() => { PopupManager.HideLoader(); })
                .Then(() => MissionCardManager.Initialize(missionCardData, currentTargetIndex, _triggerSource))
                .Then(() => MissionCardManager.OpenMissionCard(wasMissionCardOpenedOnce, currentTargetIndex))
                .Then(() => { missionCardData.SaveMissionCardOpenedLocalState(); })
                .Then(() => { SendAnalytics(missionCardData); })
                .Then(() => { MissionCardManager.UnlockInput(); })
                .Then(DisableOtherCameras)
                .Then(() => { MissionCardManager.EnableAudioListener(); })
                .Catch(OnCaughtException)
                .Done(OnSuccess);
        }

        private void CacheActiveMissionRemainingTime(ActiveMissionData activeMissionData)
        {
            _missionRemainingTime = activeMissionData.RemainingTimeInSeconds;
        }

        #region Bind
        private IPromise BindMissionCardData(MissionCardData missionCardData, MissionVisualData visualData)
        {
            // Visual data from the bundle is copied into the card data before binding, so anything
            // injecting MissionCardData receives the updated instance.
            missionCardData.UpdateVisualData(visualData);
            InjectionBinder.SafeBind<MissionCardData>().ToValue(missionCardData).CrossContext();
            return Promise.Resolved();
        }
        
        private void BindActiveMissionData(ActiveMissionData activeMissionData)
        {
            InjectionBinder.SafeBind<ActiveMissionData>().ToValue(activeMissionData).CrossContext();
        }
        #endregion
        
        #region Exception Handling

        private void OnCaughtException(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, Utils.LogEntryCategory.Missions);
            // Reports to both the debugger and the crash reporter before the shared cleanup in
            // OnFailed.
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Missions, "LoadMissionSceneCommand.Exception", exception.Message);
            
            OnFailed(exception);
        }

        private void OnFailed(Exception exception)
        {
            // Also reached directly when the card data request fails, before LoadMissionCardScene
            // has disabled the raycasts or the input manager.
            PopupManager.HideLoader();
            UnlockInput();
            InputManager.Enabled = true;
            GuiRaycastService.EnableAllGuiRaycastGroups();
            Fail();
        }
        
        private void OnSuccess()
        {
            // Releases the lock taken in Execute; the input manager flag and GUI raycasts set in
            // LoadMissionCardScene are left as they are.
            UnlockInput();
            Release();
        }
        #endregion
        
        private IPromise DisableOtherCameras()
        {
            // Seven camera types, including the minigame launcher, are turned off once the mission
            // card is open.
            var camerasToDisable = new[]
            {
                GameCameraType.World,
                GameCameraType.Gui,
                GameCameraType.TkGui,
                GameCameraType.FxBg,
                GameCameraType.Fx,
                GameCameraType.MinigameLauncher,
                GameCameraType.PopupFx
            };
            
            CameraService.DisableCameras(camerasToDisable);
            return Promise.Resolved();
        }

        private IPromise DelayAfterSceneLoading()
        {
            // Waits 0.5 seconds after the scene load, before the loader is hidden and the card is
            // initialized.
            return CoroutineService.WaitFor(DELAY_AFTER_SCENE_LOAD);
        }

        #region Input
        private void LockInput(InputMode inputMode, string inputLockRequest)
        {
            // Registers a lock tagged with this command's name and the given reason; Execute
            // passes InputMode.None.
            _inputLock = InputManager.LockInput(new InputLockRequest(inputMode, "LoadMissionSceneCommand",
                inputLockRequest, false));
        }

        private void UnlockInput()
        {
            InputManager.UnlockInput(_inputLock);
        }
        #endregion

        private void SendAnalytics(MissionCardData cardData)
        {
            // The trigger source is sent as its enum name, and the remaining time is the value
            // cached from the active mission.
            var analyticsData = new MissionCommonAnalyticsData(cardData, _triggerSource.ToString(), _missionRemainingTime);
            AnalyticsManager.LogMissionScreenOpen(analyticsData);
        }
    }
}
