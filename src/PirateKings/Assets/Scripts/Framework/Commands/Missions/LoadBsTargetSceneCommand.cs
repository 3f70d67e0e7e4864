/*
 * Loads a bomb-strike mission target scene. It shows a loader, locks mission-card input and
 * requests the target's data from the missions service. It then maps the game type, together with
 * the boss or map type, to a scene type, binds the data for injection, and plays the loader
 * animation while the scene loads. Execute starts the request and ConfigureAndLoadTarget runs the
 * load chain. The command then ends in OnSuccess (analytics, then Release) or in a failure handler
 * (hide the loader, unlock input, Fail). The scene type chosen by SetTargetType is kept in a field
 * until LoadTargetScene reads it.
 */
using strange.extensions.command.impl;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.injector.api;
using System;
using MideRel;
using PirateKings.Input;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Game.Gameplay;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    public class LoadBsTargetSceneCommand : Command
    {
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

        /// <summary>
        /// Shown for 5 seconds by OnCaughtException for any error in the data request or in the
        /// load chain.
        /// </summary>
        private const string SERVER_RESPONSE_FAILURE_MESSAGE = "Something went wrong...";
        private const float SERVER_RESPONSE_FAILURE_MESSAGE_TIMEOUT = 5.0f;
        /// <summary>
        /// Lower bound on loader time: the chain waits for both the animation and this timer. A 0.4
        /// s animation is still held for 1.5 s, and a 2 s animation for 2 s.
        /// </summary>
        private const float MIN_LOADER_PLAY_TIME = 1.5f;

        private readonly CommonTargetSceneData _commonTargetSceneData;
        /// <summary>
        /// Holds its default until SetTargetType assigns it; LoadTargetScene turns it into a scene
        /// index.
        /// </summary>
        private MissionTargetType _targetType;

        /// <summary>
        /// Stays null if SetDataForAnalytics built nothing, and OnSuccess then sends no analytics
        /// event.
        /// </summary>
        private MissionBsTargetStartAnalyticsData _analyticsData;

        /// <summary>
        /// Constructor injection supplies the cross-context binder and the mission and target
        /// identifiers; the binder is kept so BindTargetData can publish the fetched data to other
        /// contexts.
        /// </summary>
        [Construct]
        public LoadBsTargetSceneCommand(ICrossContextInjectionBinder injectionBinder, CommonTargetSceneData commonTargetSceneData)
        {
            InjectionBinder = injectionBinder;

            _commonTargetSceneData = commonTargetSceneData;
        }

        public override void Execute()
        {
            // Retain keeps the command alive across the asynchronous work until OnSuccess releases
            // it or a failure handler calls Fail.
            Retain();
            PopupManager.ShowLoader();
            MissionCardManager.LockInput();

            // Request errors go to OnCaughtException; the fetched data, which may be null, goes to
            // ConfigureAndLoadTarget.
            MissionsService.GetBsTargetData(_commonTargetSceneData.MissionId, _commonTargetSceneData.TargetIndex)
                .Catch(OnCaughtException)
                .Done(ConfigureAndLoadTarget);
        }

        private void ConfigureAndLoadTarget(BsMissionTargetData targetData)
        {
            // Null data ends the command through OnFailedToGetData, which hides the loader and
            // unlocks input but shows no error message.
            if (targetData == null)
            {
                OnFailedToGetData();
                return;
            }

            // The target type, analytics data and binding are all set before any scene work,
            // because LoadTargetScene reads _targetType and the binding must exist before the
            // scene loads.
            SetTargetType(targetData.BombStrikeMapType, targetData.BossType);
            SetDataForAnalytics(targetData);
            BindTargetData(targetData);

            PopupManager.HideLoader();
            EnableTeaserCamera();

            // The scene load starts only after both the animation and the minimum wait finish.
            // Then the teaser camera and the mission-card camera are turned off and the animation
            // is stopped. Any rejection, including an invalid scene index, reaches
            // OnCaughtException.
            Promise.All(MiniGameFxManager.PlayMissionLoaderAnimation(), CoroutineService.WaitFor(MIN_LOADER_PLAY_TIME))
                .Then(() => LoadTargetScene())
                .Then(() => DisableTeaserCamera())
                .Then(() => { MissionCardManager.EnableCamera(false); })
                .Then(() => MiniGameFxManager.StopMissionLoaderAnimation())
                .Catch(OnCaughtException)
                .Done(OnSuccess);
        }

        private void EnableTeaserCamera()
        {
            CameraService.EnableCameras(GameCameraType.MinigameLauncher);
        }

        private IPromise DisableTeaserCamera()
        {
            CameraService.DisableCameras(GameCameraType.MinigameLauncher);
            return Promise.Resolved();
        }

        private void SetTargetType(BsTargetMapType targetMapType, BsBossType bossType)
        {
            // Boss targets are chosen by boss type, and any unlisted boss falls back to the ship
            // scene. Plain bomb-strike targets are chosen by map type. For other game types, or
            // for a map type not in the switch, _targetType keeps its previous value.
            if (_commonTargetSceneData.TargetGameType == MissionTargetGameType.BombStrikeBoss)
            {
                switch (bossType)
                {
                    case BsBossType.BigFort_1:
                        _targetType = MissionTargetType.BombStrikeBossBigFort_1;
                        break;
                    case BsBossType.BigShip:
                        _targetType = MissionTargetType.BombStrikeBossShip;
                        break;
                    default:
                        _targetType = MissionTargetType.BombStrikeBossShip;
                        break;
                }
            }
            else if (_commonTargetSceneData.TargetGameType == MissionTargetGameType.BombStrike)
            {
                switch (targetMapType)
                {
                    case BsTargetMapType.BombStrikeClassic:
                        _targetType = MissionTargetType.BombStrikeClassic;
                        break;
                    case BsTargetMapType.BombStrikeIslandsMap:
                        _targetType = MissionTargetType.BombStrikeIslandsMap;
                        break;
                    case BsTargetMapType.BombStrikeOceanMap:
                        _targetType = MissionTargetType.BombStrikeOceanMap;
                        break;
                    case BsTargetMapType.BombStrikeTowerDefence:
                        _targetType = MissionTargetType.BombStrikeTowerDefence;
                        break;
                }
            }
        }

        private void BindTargetData(BsMissionTargetData targetData)
        {
            // CrossContext makes the bound value injectable from other strange contexts, not only
            // from this one.
            InjectionBinder.SafeBind<BsMissionTargetData>().ToValue(targetData).CrossContext();
        }

        private IPromise LoadTargetScene()
        {
            // -1 means the type has no scene mapping; returning a rejected promise sends the chain
            // to OnCaughtException instead of loading.
            var sceneIndex = PirateKingsSceneManager.GetMissionTargetSceneIndex(_targetType);

            if(sceneIndex == -1)
            {
                return Promise.Rejected(new Exception("Failed to load target scene, invalid target type: " + _targetType));
            }

            return PirateKingsSceneManager.LoadScene(sceneIndex);
        }

        private void OnFailedToGetData()
        {
            PopupManager.HideLoader();
            MissionCardManager.UnlockInput();
            Fail();
        }

        private void OnCaughtException(Exception exception)
        {
            // Serves both the data request and the load chain, so it undoes everything Execute set
            // up: the loader and the mission-card input lock.
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            PopupManager.ShowTextMessage(SERVER_RESPONSE_FAILURE_MESSAGE, false, SERVER_RESPONSE_FAILURE_MESSAGE_TIMEOUT);
            PopupManager.HideLoader();
            MissionCardManager.UnlockInput();
            Fail();
        }

        private void OnSuccess()
        {
            // Analytics are sent only when SetDataForAnalytics built data; Release then ends the
            // retained command.
            if (_analyticsData != null)
            {
                SendAnalytics(_analyticsData);
            }

            Release();
        }

        private void SetDataForAnalytics(BsMissionTargetData targetData)
        {
            if (targetData != null)
            {
                var targetIdForAnalytics = _commonTargetSceneData.TargetIdForAnalytics;
                var missionId = _commonTargetSceneData.MissionId;
                var missionPrizes = _commonTargetSceneData.Prizes;
                var targetType = _commonTargetSceneData.TargetGameType;

                // Combines the fetched target data with the mission id, prizes, analytics target
                // id and game type received at construction.
                _analyticsData = new MissionBsTargetStartAnalyticsData(targetData, targetIdForAnalytics, targetType, missionId, missionPrizes);
            }
            else
            {
                Debugger.Log("Failed to set data for analytics when starting target scene", Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            }
        }

        private void SendAnalytics(MissionBsTargetStartAnalyticsData analyticsData)
        {
            AnalyticsManager.LogBsTargetStart(analyticsData);
        }

        private void TraceLogResponse(string responseString)
        {
            JellyServiceLocator.TraceLogManager.WriteEntry(responseString, "Main");
        }

        private ICrossContextInjectionBinder InjectionBinder { get; set; }
    }
}
