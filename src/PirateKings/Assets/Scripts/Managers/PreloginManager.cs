/*
 * Runs start-up as one promise chain. After a frame it asks for consent if the stored answer is
 * for another version. It then initializes Facebook, starts user tracking, dispatches attribution
 * and logs in with the stored key and device data. A successful login stores the new key, fills
 * the shared login response, sets up the spin controllers, reports the login and loads the main
 * scene. Any rejected step ends the chain in an error log. SendGdprCompliance is called
 * separately, and its accepted reply lets a later start skip the consent popup.
 */
using System;
using Assets.Scripts.Web_Service;
using Assets.Scripts.Web_Service.ServerObjects.Requests;
using MideRel.FacebookConnector.Utils;
using PirateKings.Assets.Scripts.Framework.Signals.Preloader;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.CloudAnalytics;
using PirateKings.CloudAnalytics.EventTypes;
using PirateKings.Framework.Helpers;
using PirateKings.Framework.Signals.Attribution;
using PirateKings.Framework.Services;
using PirateKings.Game.AutoSpin;
using PirateKings.Game.Events;
using PirateKings.Game.FastSpin;
using PirateKings.Game.Gameplay;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PirateKings.Assets.Scripts.Managers
{
    /// <summary>
    /// Takes the player from the preloader into the game: consent, Facebook start-up, tracking and
    /// attribution, the login request, then the main scene. Each step is logged under its start-up funnel name.
    /// </summary>
    public class PreloginManager
    {
        /// <summary>
        /// PlayerPrefs key for the consent version the server last accepted. A match with the
        /// configured version skips the popup.
        /// </summary>
        private const string GDPR_COMPLIANCE_VERSION_KEY = "GdprComplianceVersion";
        /// <summary>
        /// PlayerPrefs key for the key each successful login returns; the next login request sends
        /// it back.
        /// </summary>
        private const string SECRET_KEY_KEY = "SecretKey";

        [Inject] public CKMClient CkmClient { get; set; }
        [Inject] public PirateKingsFacebook PirateKingsFacebook { get; set; }
        [Inject] public IJellyFacebookSettings FacebookSettings { get; set; }
        [Inject] public UserTrackingManager UserTrackingManager { get; set; }
        [Inject] public ICoroutineService CoroutineService { get; set; }
        [Inject] public IFastSpinController FastSpinController { get; set; }
        [Inject] public IAutoSpinController AutoSpinController { get; set; }
        [Inject] public IPirateKingsGameplayEventBus GameplayEventBus { get; set; }
        [Inject] public IPirateKingsConfigurationManager GameConfig { get; set; }
        [Inject] public ICloudAnalytics CloudAnalytics { get; set; }

        /// <summary>
        /// Starts on the next frame, once the preloader scene's views are registered.
        /// </summary>
        public void StartPrelogin(ShowGdprCompliancePopupSignal showGdprCompliancePopupSignal, GdprCompliancePopupClosedSignal gdprCompliancePopupClosedSignal, SendAttributionDataSignal sendAttributionDataSignal)
        {
            LogStep(CloudAnalyticsEventNames.APPLICATION_START, new ApplicationStartEvent());
            // Each step waits for the previous promise. A rejection skips every later step, the
            // scene load included, and lands only in the error log below.
            CoroutineService.WaitForFramesAmount(1)
                .Then(() => AskForGdprCompliance(showGdprCompliancePopupSignal, gdprCompliancePopupClosedSignal))
                .Then(() => InitializeFacebook())
                .Then(() =>
                {
                    LogStep(CloudAnalyticsEventNames.INITIALIZE_TRACKING_MANAGER, new InitializeTrackingManagerEvent());
                    UserTrackingManager.Initialize();
                    // Attribution is dispatched only after the tracking manager has been
                    // initialized.
                    sendAttributionDataSignal.Dispatch();
                    LogStep(CloudAnalyticsEventNames.FURTHER_CHECKS_BEFORE_SERVER_CONNECTION, new FurtherChecksBeforeServerConnectionEvent());
                    return Login();
                })
                .Done(OnLoginComplete, exception => Debugger.Log("Login failed: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Preloader));
        }

        /// <summary>
        /// Sends the player's answer for the version to the server; once it is taken, the answer
        /// is also kept on the device so the popup is not shown again.
        /// </summary>
        public IPromise SendGdprCompliance(bool agreed, string complianceVersion)
        {
            var promise = new Promise();
            Debugger.Log("Consent " + complianceVersion + " answered, agreed: " + agreed, Debugger.LogLevelType.Log, LogEntryCategory.Gdpr);
            CkmClient.SendGdprCompliance(agreed, complianceVersion, response =>
            {
                ServerResponseResult result = ServerResponseHandler.GetResult(response);
                if (result != ServerResponseResult.Success)
                {
                    Debugger.Log("Sending consent failed: " + result, Debugger.LogLevelType.Error, LogEntryCategory.Gdpr);
                    promise.Reject(new Exception(result.ToString()));
                    return;
                }

                // Written only after the server accepts the answer, so a failed send leaves the
                // popup to be shown again next start.
                PlayerPrefs.SetString(GDPR_COMPLIANCE_VERSION_KEY, complianceVersion);
                PlayerPrefs.Save();
                promise.Resolve();
            });
            return promise;
        }

        private IPromise AskForGdprCompliance(ShowGdprCompliancePopupSignal showSignal, GdprCompliancePopupClosedSignal closedSignal)
        {
            LogStep(CloudAnalyticsEventNames.PRELOGIN_DATA_RECEIVED);
            string complianceVersion = GameConfig.GdprComplianceVersion;
            // Compares with the version last accepted on this device; any difference, older or
            // newer, shows the popup.
            if (PlayerPrefs.GetString(GDPR_COMPLIANCE_VERSION_KEY, null) == complianceVersion)
            {
                return Promise.Resolved();
            }

            var answered = new Promise();
            // Added before the show signal goes out, so a close raised during the dispatch is
            // still caught. The chain moves on whatever the player chose.
            closedSignal.AddOnce((agreed, version) => answered.Resolve());
            Debugger.Log("Asking for consent " + complianceVersion, Debugger.LogLevelType.Log, LogEntryCategory.Gdpr);
            showSignal.Dispatch(false, complianceVersion);
            return answered;
        }

        private IPromise InitializeFacebook()
        {
            LogStep(CloudAnalyticsEventNames.START_FB_INIT);
            return PirateKingsFacebook.Initialize(FacebookSettings != null ? FacebookSettings.AppId : null)
                .Then(result =>
                {
                    Debugger.Log("Facebook initialized: " + result.WasSuccess + ", logged in: " + PirateKingsFacebook.IsLoggedIn, Debugger.LogLevelType.Log, LogEntryCategory.Preloader);
                    // Resolves whatever the result, so login goes ahead either way.
                    return Promise.Resolved();
                });
        }

        private IPromise<LoginResponse> Login()
        {
            var promise = new Promise<LoginResponse>();
            // The Facebook token is included only when a user is logged in; otherwise null is
            // sent.
            string facebookToken = PirateKingsFacebook.IsLoggedIn ? PirateKingsFacebook.AccessTokenString : null;
            // Reads the key saved by the last successful login.
            string secretKey = PlayerPrefs.GetString(SECRET_KEY_KEY, string.Empty);
            var request = new LoginRequest(secretKey, SystemInfo.deviceUniqueIdentifier, Platform, GameVersion, facebookToken);
            LogStep(CloudAnalyticsEventNames.SENDING_LOGIN_REQUEST);
            CkmClient.Login(request, response =>
            {
                if (response == null || !response.IsDataValid())
                {
                    // The reason covers three cases: no response, a connection failure, or the
                    // server's error code. The failure event carries the key that was sent.
                    string reason = response == null ? "no response" : response.IsConnectionFailure ? "connection failure" : "error " + response.ErrorCode;
                    CloudAnalytics.SendEvent(new LoginCompleteEvent(false, secretKey));
                    promise.Reject(new Exception(reason));
                    return;
                }

                promise.Resolve(response);
            });
            return promise;
        }

        private void OnLoginComplete(LoginResponse response)
        {
            LogStep(CloudAnalyticsEventNames.LOGIN_COMPLETE, new LoginCompleteEvent(true, response.Key));
            // The returned key replaces the stored one and is saved at once, before the rest of
            // the set-up runs.
            PlayerPrefs.SetString(SECRET_KEY_KEY, response.Key);
            PlayerPrefs.Save();
            LoginResponseContainer.LoginResponse = response;
            CompletedIslandsDataManager.SetData(response.PlayerState);
            Debugger.Log("LoginResponseContainer filled for player " + response.PublicID, Debugger.LogLevelType.Log, LogEntryCategory.Preloader);
            // Spin controllers are set up only when the response carries variables.
            if (response.Variables != null)
            {
                FastSpinController.SetupController(response);
                AutoSpinController.SetupController(response);
            }
            GameplayEventBus.ReportLoggedIn(response);
            AnalyticsManager.InitSenders(response.PublicID);

            LogStep(CloudAnalyticsEventNames.LOADING_MAIN_SCENE, new LoadingMainSceneEvent());
            // Loads by the Main entry's build index without waiting; GAME_LOADED is logged when
            // the load completes.
            SceneManager.LoadSceneAsync((int)PirateKingsSceneManager.Scene.Main).completed +=
                operation => LogStep(CloudAnalyticsEventNames.GAME_LOADED, new GameLoadedEvent());
        }

        private static LoginRequest.PlatformType Platform
        {
            get
            {
                // Any platform other than Android and iPhone, desktop players included, is sent as
                // Editor.
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return LoginRequest.PlatformType.Android;
                    case RuntimePlatform.IPhonePlayer:
                        return LoginRequest.PlatformType.iOS;
                    default:
                        return LoginRequest.PlatformType.Editor;
                }
            }
        }

        /// <summary>
        /// The version's digits read as one number, e.g. "1.2.3" is 123.
        /// </summary>
        private static int GameVersion
        {
            get
            {
                int version;
                // Any other non-digit, as in 1.2.3b, or a number too large for int fails to parse
                // and gives 0. For example, 1.10.2 gives 1102.
                return int.TryParse(Application.version.Replace(".", string.Empty), out version) ? version : 0;
            }
        }

        private void LogStep(string step, AbstractCloudAnalyticsEvent cloudAnalyticsEvent = null)
        {
            Debugger.Log("Start-up step: " + step, Debugger.LogLevelType.Log, LogEntryCategory.Preloader);
            // Steps logged without an event, such as the Facebook init, stay in the device log
            // only.
            if (cloudAnalyticsEvent != null)
            {
                CloudAnalytics.SendEvent(cloudAnalyticsEvent);
            }
        }
    }
}
