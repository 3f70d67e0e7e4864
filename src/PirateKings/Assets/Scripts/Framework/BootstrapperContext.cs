/*
 * Builds the dependency-injection context that starts with the app and registers the services
 * later contexts share. The constructor only stores objects supplied by the scene. When the
 * context is started, MapBindings binds the error reporter first and then the shared services,
 * most of them as cross-context singletons. Several steps create instances during binding rather
 * than on first injection: the server client is initialized, the Facebook wrapper gets its default
 * profile texture, and the Android input manager is resolved. Launch dispatches the START event
 * that the owning view listens for.
 */
namespace PirateKings.Assets.Scripts.Framework
{
    using global::MideRel.FacebookConnector.Utils;
    using PirateKings.Assets.Scripts.Managers;
    using PirateKings.Framework;
    using PirateKings.Framework.Services;
    using UnityEngine;

    public class BootstrapperContext : BaseMvcsContext
    {
        private AppsFlyerTrackerCallbacks _appsFlyerCallbacks;

        private IAvatarMaterialContainer _avatarMaterialContainer;

        private IJellyFacebookSettings _facebokSettings;

        private Texture2D _defaultFacebookProfile;

        /// <summary>
        /// Only keeps the references; nothing is bound here. The owning view subscribes to START
        /// first and then calls Start and Launch itself.
        /// </summary>
        public BootstrapperContext(MonoBehaviour view, AppsFlyerTrackerCallbacks appsFlyer, IAvatarMaterialContainer avatarMaterialContainer, IJellyFacebookSettings facebookSettings, Texture2D defaultFacebookProfileTexture)
            : base(view, false)
        {
            _appsFlyerCallbacks = appsFlyer;
            _avatarMaterialContainer = avatarMaterialContainer;
            _facebokSettings = facebookSettings;
            _defaultFacebookProfile = defaultFacebookProfileTexture;
        }

        protected override void MapBindings()
        {
            // Runs first, so the error reporting manager is already registered when later steps
            // create instances during binding.
            BindEditorOnlyServices();
            BindServices();
        }

        /// <summary>
        /// Order matters wherever a step resolves an instance, as the CKM client, Facebook and
        /// Android input steps do. Anything those instances inject must be registered above them,
        /// because registrations further down do not exist yet when they are built.
        /// </summary>
        private void BindServices()
        {
            injectionBinder.RegisterCrossContextSingleton<ICoroutineService, CoroutineService>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Managers.Language.ILanguageManager, PirateKings.Managers.Language.LanguageManager>();
            // Scene-supplied objects are registered as the given instances, so every context
            // injects the same serialized objects.
            injectionBinder.RegisterCrossContextSingleton<IJellyFacebookSettings>(_facebokSettings);
            injectionBinder.RegisterCrossContextSingleton<AppsFlyerTrackerCallbacks>(_appsFlyerCallbacks);
            injectionBinder.RegisterCrossContextSingleton<IAvatarMaterialContainer>(_avatarMaterialContainer);
            // The CKM client is the first object built during binding, so it can rely only on the
            // coroutine, language, settings, tracking and avatar material registrations above.
            BindCkmClient();
            BindMyPirateAvatarServices();
            BindFileCacheManager();
            BindFacebookManager();
            BindIncentiveManager();
            BindAndroidInputManager();
            BindShareGameService();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.AutoSpin.IAutoSpinController, PirateKings.Game.AutoSpin.AutoSpinController>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.FastSpin.IFastSpinController, PirateKings.Game.FastSpin.FastSpinController>();
            injectionBinder.RegisterCrossContextSingleton<MideRel.Textures.ITextureUtils, MideRel.Textures.TextureUtils>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.Events.IPirateKingsGameplayEventBus, PirateKings.Game.Events.PirateKingsGameplayEventBus>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.Events.IPirateKingsStrangeEventBus, PirateKings.Game.Events.PirateKingsesStrangeEventBus>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.Events.IPirateKingsAnimationsEventBus, PirateKings.Game.Events.PirateKingsAnimationsEventBus>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.MyPirateAvatar.Response.ICkmClientPirateAvatarResponseHandler, PirateKings.Game.MyPirateAvatar.Response.CkmClientPirateAvatarResponseHandler>();
            injectionBinder.RegisterCrossContextSingleton<PreloginManager>();
            injectionBinder.RegisterCrossContextSingleton<LeaderboardDataManager>();
            injectionBinder.RegisterCrossContextSingleton<PowerupDataManager>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Framework.Services.IPowerupManager, PirateKings.Framework.Services.PowerupManager>();
            injectionBinder.RegisterCrossContextSingleton<ResourceManager>();
            injectionBinder.RegisterCrossContextSingleton<GoogleAnalytics>();
            injectionBinder.RegisterCrossContextSingleton<AndroidManager>();
            injectionBinder.RegisterCrossContextSingleton<UserTrackingManager>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Framework.Services.Timers.ITimersService, PirateKings.Framework.Services.Timers.TimersService>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Assets.Scripts.Framework.Signals.ScreenActions.TriggerWheelScreenActionsSignal>();
            injectionBinder.RegisterCrossContextSingleton<IWheelScreenActionsQueue, WheelScreenActionsQueue>();
            injectionBinder.RegisterCrossContextSingleton<TraceUtils.TraceLogManager>();
            injectionBinder.RegisterCrossContextSingleton<global::MideRel.Billing.Interfaces.IBillingManager, global::MideRel.Billing.BillingManager>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Framework.Services.Billing.IPirateKingsShop, PirateKings.Framework.Services.Billing.PirateKingsShop>();
        }

        /// <summary>
        /// A plain Bind with no ToSingleton or CrossContext, unlike its neighbours. Each injection
        /// therefore gets a new MobileFileCacheManager, and only this context can resolve it.
        /// </summary>
        private void BindFileCacheManager()
        {
            InjectionBinder.Bind<PirateKings.Managers.Caching.IFileCacheManager>().To<PirateKings.Managers.Caching.MobileFileCacheManager>();
        }

        private void BindMyPirateAvatarServices()
        {
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.MyPirateAvatar.Controllers.IPirateAvatarIconAndFlagDisplayHelper, PirateKings.Game.MyPirateAvatar.Controllers.PirateAvatarIconAndFlagDisplayHelper>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.MyPirateAvatar.Controllers.IMyPirateAvatarController, PirateKings.Game.MyPirateAvatar.Controllers.MyPirateAvatarController>();
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Game.MyPirateAvatar.Inventory.IPirateAvatarsInventory, PirateKings.Game.MyPirateAvatar.Inventory.PirateAvatarsInventory>();
        }

        /// <summary>
        /// The Facebook manager interface is registered before the wrapper is resolved. The wrapper
        /// is resolved at once so its default profile texture is set during binding.
        /// </summary>
        private void BindFacebookManager()
        {
            injectionBinder.RegisterCrossContextSingleton<global::MideRel.Facebook.IFacebookManager, global::MideRel.Facebook.JellyFacebookManager>();
            injectionBinder.RegisterCrossContextSingleton<PirateKingsFacebook>();
            PirateKingsFacebook facebookManager = InjectionBinder.GetInstance<PirateKingsFacebook>();
            facebookManager.SetFacebookDefaultProfileTexture(_defaultFacebookProfile);
            // Registers that same resolved instance under its interface, so injections by class
            // and by interface share one object.
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Facebook.IPirateKingsFacebook>(facebookManager);
        }

        private void BindIncentiveManager()
        {
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Managers.IncentiveManager.IIncentiveManager, global::IncentiveManager>();
        }

        private void BindAndroidInputManager()
        {
            // Created directly rather than by the binder so it can be added to the context's
            // disposables list before being bound as a value.
            var androidInputManager = new AndroidInputManager();
            AddToDisposablesList(androidInputManager);
            // ToValue with ToSingleton and CrossContext makes this exact instance the one every
            // context receives.
            InjectionBinder.Bind<AndroidInputManager>().ToValue(androidInputManager).ToSingleton().CrossContext();
            // Resolved now, so the manager reads the back key from the first frame on.
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Framework.Signals.Input.AndroidBackButtonPressedSignal>();
            InjectionBinder.GetInstance<AndroidInputManager>();
        }

        private void BindEditorOnlyServices()
        {
            injectionBinder.RegisterCrossContextSingleton<ErrorReportingManager>();
        }

        private void BindShareGameService()
        {
            injectionBinder.RegisterCrossContextSingleton<PirateKings.Framework.Services.IShareGameService, PirateKings.Framework.Services.AndroidShareGameService>();
        }

        private void BindCkmClient()
        {
            // The retrying communicator is built once with the server address read from the
            // configuration. It is registered as an instance so the CKM client and any other
            // consumer share it.
            var serverCommunicator = new global::Assets.Scripts.Web_Service.SimpleRetryCommunicator(2, PirateKingsServerAddress, 1.5f, 5f);

            injectionBinder.RegisterCrossContextSingleton<global::Assets.Scripts.Web_Service.SimpleRetryCommunicator>(serverCommunicator);
            injectionBinder.RegisterCrossContextSingleton<CKMClient>();
            var ckmClient = InjectionBinder.GetInstance<CKMClient>();
            // Initialized during binding, so the client is ready before Launch dispatches START
            // and the next scene loads.
            ckmClient.Initialize();
        }

        public override void Launch()
        {
            // Does no work itself; it only triggers the START listeners added before Launch was
            // called.
            EventDispatcher.Dispatch(strange.extensions.context.api.ContextEvent.START);
        }

        /// <summary>
        /// Read from the master configuration singleton on each access. The value at bind time is
        /// the one the communicator receives.
        /// </summary>
        public string PirateKingsServerAddress
        {
            get { return PirateKingsConfigurationEditor.PirateKingsClientMasterConfiguration.Instance.PirateKingsServerBaseAddress; }
        }
    }
}
