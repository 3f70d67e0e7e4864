/*
 * Loads the build-island mission target scene. Execute subscribes to the scene-init signal, shows
 * a loader, locks mission-card input and requests the target data. ConfigureAndLoadTarget plays
 * the loader animation for at least 1.5 seconds and downloads the island's asset bundle through a
 * coroutine. If a package arrives, it is attached to the data, which is bound before the scene
 * loads; the chain then waits until the init signal resolves a promise held in a field. Failures
 * in that inner chain set a flag so the outer error and success handlers skip their work, and
 * every exit path unsubscribes from the signal before ending the command.
 */
using strange.extensions.command.impl;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.AssetBundleManagment.IslandAssetBundlePackages;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using PirateKings.Framework;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.injector.api;
using System;
using System.Collections;
using MideRel;
using PirateKings.Input;
using PirateKings.Framework.Signals.Missions.BuildIsland;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Game.Gameplay;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Framework.Commands.Missions
{
    public class LoadBuildIslandTargetSceneCommand : Command
    {
        #region Services

        [Inject]
        public IGameCameraService CameraService { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        [Inject]
        public IMissionCardManager MissionCardManager { get; set; }

        [Inject]
        public IMissionsService MissionsService { get; set; }

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        #endregion

        #region Signals

        [Inject]
        public InitBuildIslandSceneSuccessSignal InitBuildIslandSceneSuccessSignal { get; set; }

        #endregion

        #region Private

        private ICrossContextInjectionBinder InjectionBinder { get; set; }

        private const string FAILURE_MESSAGE = "Something went wrong...";
        /// <summary>
        /// Shown as the on-screen text when the scene load or the init wait fails, in place of the
        /// generic message.
        /// </summary>
        private const string LOAD_SCENE_MESSAGE = "Load or Init Build Island Scene exception: ";
        private const float FAILURE_MESSAGE_TIMEOUT = 5.0f;
        /// <summary>
        /// Lower bound on loader time: with a 0.8 s animation the download starts after 1.5 s; with
        /// a 2 s animation it starts after 2 s.
        /// </summary>
        private const float MIN_LOADER_PLAY_TIME = 1.5f;

        private readonly CommonTargetSceneData _commonTargetSceneData;

        private MissionBuildIslandTargetStartAnalyticsData _analyticsData;

        /// <summary>
        /// Created with the command and resolved by OnSceneInitSuccess. WaitForInitSceneSuccess
        /// returns this same instance, so a signal that fires before the wait starts still lets the
        /// chain continue.
        /// </summary>
        private Promise _sceneInitSuccessPromise = new Promise();

        /// <summary>
        /// Set by OnLoadSceneException. Once it is true, OnCaughtException and OnSuccess return
        /// early, so cleanup and Fail are not repeated.
        /// </summary>
        private bool _loadSceneFailed;

        #endregion

        /// <summary>
        /// Keeps the cross-context binder for BindTargetData. Also keeps the mission id, target
        /// index and analytics fields, used to request data and to build the analytics event.
        /// </summary>
        public LoadBuildIslandTargetSceneCommand(ICrossContextInjectionBinder injectionBinder,
            CommonTargetSceneData commonTargetSceneData)
        {
            InjectionBinder = injectionBinder;

            _commonTargetSceneData = commonTargetSceneData;
        }

        public override void Execute()
        {
            Retain();
            // Subscribing first means the init signal is heard from the moment the command starts,
            // well before the scene is loaded.
            SubscribeToEvents();
            PopupManager.ShowLoader();
            MissionCardManager.LockInput();

            // Request errors go to OnCaughtException; the data, which may be null, goes to
            // ConfigureAndLoadTarget.
            MissionsService.GetBuildIslandTargetData(_commonTargetSceneData.MissionId,
                _commonTargetSceneData.TargetIndex)
                .Catch(OnCaughtException)
                .Done(ConfigureAndLoadTarget);
        }

        private void ConfigureAndLoadTarget(BuildIslandMissionTargetData targetData)
        {
            // Null data fails the command without the on-screen message, but still hides the
            // loader, unlocks input and unsubscribes.
            if (targetData == null)
            {
                OnFailedToGetData();
                return;
            }

            EnableTeaserCamera();
            PopupManager.HideLoader();

            // The loader animation, teaser camera and mission-card camera are not turned off
            // inside this chain; OnSuccess does that after the scene has reported init.
            Promise.All(MiniGameFxManager.PlayMissionLoaderAnimation(), CoroutineService.WaitFor(MIN_LOADER_PLAY_TIME))
                .Then(() => DownloadIslandAssetBundle(targetData.IslandLevel))
                .Then(package => HandleAssetBundle(package, targetData))
                .Catch(OnCaughtException)
                .Done(OnSuccess);
        }

        private IPromise HandleAssetBundle(IslandBundlePackage package, BuildIslandMissionTargetData targetData)
        {
            // A null package means the download delivered nothing; only a real package takes the
            // success path.
            if (package != null)
            {
                return OnDownloadAssetBundleSuccess(package, targetData);
            }
            
            // This path stops the loader and unlocks input, then rejects so the outer chain reports
            // the failure.
            return OnDownloadAssetBundleFailure();
        }

        private IPromise OnDownloadAssetBundleSuccess(IslandBundlePackage package,
            BuildIslandMissionTargetData targetData)
        {
            TraceLog("Build Island download asset bundles success");

            // The package is attached to the target data before binding, so the bound instance
            // already carries it.
            targetData.SetIslandBundlePackage(package);

            // This inner Catch handles failures in binding, scene loading or the init wait: it
            // shows the scene-specific message and sets _loadSceneFailed.
            return BindTargetData(targetData)
                .Then(() => { SetDataForAnalytics(targetData); })
                .Then(() => LoadTargetScene())
                .Then(() => WaitForInitSceneSuccess())
                .Catch(OnLoadSceneException);
        }

        private IPromise OnDownloadAssetBundleFailure()
        {
            TraceLog("Build Island download asset bundles failure");
            
            // Stops the loader animation and unlocks mission-card input before rejecting.
            // OnCaughtException then unlocks again, shows the generic message and fails the
            // command.
            return MiniGameFxManager.StopMissionLoaderAnimation()
                .Then(() => { MissionCardManager.UnlockInput(); })
                .Then(() => Promise.Rejected(new Exception("Build Island asset bundle package is null")));
        }

        private void EnableTeaserCamera()
        {
            CameraService.EnableCameras(GameCameraType.MinigameLauncher);
        }

        private void DisableTeaserCamera()
        {
            CameraService.DisableCameras(GameCameraType.MinigameLauncher);
        }

        private IPromise BindTargetData(BuildIslandMissionTargetData targetData)
        {
            InjectionBinder.SafeBind<BuildIslandMissionTargetData>().ToValue(targetData).CrossContext();
            return Promise.Resolved();
        }

        private IPromise LoadTargetScene()
        {
            var sceneIndex = PirateKingsSceneManager.GetMissionTargetSceneIndex(MissionTargetType.BuildIsland);

            return PirateKingsSceneManager.LoadScene(sceneIndex);
        }

        private IPromise<IslandBundlePackage> DownloadIslandAssetBundle(int islandLevel)
        {
            // Bridges the coroutine to a promise. The shown code only resolves it, with null when
            // no package was delivered, so HandleAssetBundle decides failure instead of a
            // rejection.
            var promise = new Promise<IslandBundlePackage>();
            CoroutineService.StartCoroutine(DownloadIslandPackageCoroutine(islandLevel, promise));
            return promise;
        }

        private IEnumerator DownloadIslandPackageCoroutine(int islandLevel,
            Promise<IslandBundlePackage> completionPromise)
        {
            // Stays null unless the resource manager's callback supplies a package. The outer
            // yield waits for the nested coroutine to finish before the promise is resolved.
            IslandBundlePackage package = null;
            var resourceManager = JellyServiceLocator.ResourceManager;
            yield return CoroutineService.StartCoroutine(resourceManager.GetIslandData<IslandBundlePackage>(islandLevel, assetPackage =>
            {
                package = assetPackage;
            }));
            
            completionPromise.Resolve(package);
        }

        private void OnFailedToGetData()
        {
            TraceLog("Island data is null in LoadBuildIslandTargetSceneCommand");
            PopupManager.HideLoader();
            MissionCardManager.UnlockInput();
            UnsubscribeFromEvents();
            Fail();
        }

        private void OnCaughtException(Exception exception)
        {
            // If the inner scene-load handler already ran, this returns early so the message,
            // unlock and Fail are not repeated.
            if (_loadSceneFailed)
            {
                return;
            }

            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            PopupManager.ShowTextMessage(FAILURE_MESSAGE, false, FAILURE_MESSAGE_TIMEOUT);
            PopupManager.HideLoader();
            MissionCardManager.UnlockInput();
            UnsubscribeFromEvents();
            Fail();
        }

        private void OnLoadSceneException(Exception exception)
        {
            _loadSceneFailed = true;
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            PopupManager.ShowTextMessage(LOAD_SCENE_MESSAGE, false, FAILURE_MESSAGE_TIMEOUT);
            PopupManager.HideLoader();
            MissionCardManager.UnlockInput();
            UnsubscribeFromEvents();
            Fail();
        }

        private void OnSuccess()
        {
            // Skipped after a scene-load failure, because that handler already failed the command.
            // Otherwise the scene has loaded and reported init, so the loader animation, teaser
            // camera and mission-card camera are turned off here.
            if (_loadSceneFailed)
            {
                return;
            }

            MiniGameFxManager.StopMissionLoaderAnimation();
            DisableTeaserCamera();
            MissionCardManager.EnableCamera(false);
            UnsubscribeFromEvents();

            if (_analyticsData != null)
            {
                SendAnalytics(_analyticsData);
            }

            Release();
        }

        private void SetDataForAnalytics(BuildIslandMissionTargetData targetData)
        {
            if (targetData != null)
            {
                var targetIdForAnalytics = _commonTargetSceneData.TargetIdForAnalytics;
                var missionId = _commonTargetSceneData.MissionId;
                var missionPrizes = _commonTargetSceneData.Prizes;
                var targetType = _commonTargetSceneData.TargetGameType;

                _analyticsData = new MissionBuildIslandTargetStartAnalyticsData(targetData, targetIdForAnalytics,
                    targetType, missionId, missionPrizes);
            }
            else
            {
                Debugger.Log("Failed to set data for analytics when starting target scene",
                    Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            }
        }

        private IPromise WaitForInitSceneSuccess()
        {
            return _sceneInitSuccessPromise;
        }

        private void OnSceneInitSuccess()
        {
            // Resolves the shared promise that WaitForInitSceneSuccess hands to the inner chain.
            _sceneInitSuccessPromise.SafeResolve();
        }

        private void SubscribeToEvents()
        {
            InitBuildIslandSceneSuccessSignal.AddListener(OnSceneInitSuccess);
        }

        private void UnsubscribeFromEvents()
        {
            // Called on every exit path so that a later init signal does not reach a finished
            // command.
            InitBuildIslandSceneSuccessSignal.RemoveListener(OnSceneInitSuccess);
        }

        private void SendAnalytics(MissionBuildIslandTargetStartAnalyticsData analyticsData)
        {
            AnalyticsManager.LogBuildIslandTargetStart(analyticsData);
        }

        private void TraceLog(string text)
        {
            JellyServiceLocator.TraceLogManager.WriteEntry(text, "Main");
        }
    }
}
