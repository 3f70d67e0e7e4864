/*
 * Keeps one reference per scene context and hands out services through static properties. Each
 * property resolves its type from the context its group belongs to. Contexts are set from outside
 * in any order and can be replaced or cleared with null at any time; the next property read
 * follows the new value. Only the gameplay context is watched, and its Initialized event is passed
 * on as a static event.
 */
using System;
using MideRel.Textures;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Collections;
using PirateKings.Collections.Views;
using PirateKings.Framework;
using PirateKings.Framework.Services;
using PirateKings.GUI;
using PirateKings.Framework.Services.Timers;
using PirateKings.Game.AutoSpin;
using PirateKings.Game.Events;
using PirateKings.Game.FastSpin;
using PirateKings.Game.MyPirateAvatar.Inventory;
using PirateKings.Input;
using PirateKings.Managers.Caching;
using PirateKings.Managers.Friends;
using PirateKings.Managers.IncentiveManager;
using PirateKings.Managers.Language;

namespace MideRel
{
    /// <summary>
    /// Static access to services for code that injection does not reach. Each context registers
    /// itself when it maps its bindings; a service is resolved from the context that binds it on
    /// every access, so it is null (default) until that context exists.
    /// </summary>
    public static class JellyServiceLocator
    {
        /// <summary>
        /// One slot per context. Each service property reads exactly one of these slots, chosen by
        /// its region.
        /// </summary>
        private static IStrangeBaseContext _bootstrapperContext;
        private static IStrangeBaseContext _gameplayContext;
        private static IStrangeBaseContext _missionsContext;
        private static IStrangeBaseContext _miniGameLauncherContext;
        private static IStrangeBaseContext _pinataMiniGameContext;
        private static IStrangeBaseContext _popupContext;

        /// <summary>
        /// Raised each time the registered gameplay context reports it is initialized.
        /// </summary>
        public static event Action GameplayStrangeContextInitialized;

        #region Contexts

        public static void SetBootstrapperContext(IStrangeBaseContext context)
        {
            _bootstrapperContext = context;
        }

        /// <summary>
        /// Moves the Initialized subscription from the old context to the new one, so only the
        /// current gameplay context raises GameplayStrangeContextInitialized. Setting the same
        /// context twice removes and re-adds the handler, which leaves one subscription.
        /// </summary>
        public static void SetGameplayContext(IStrangeBaseContext context)
        {
            if (_gameplayContext != null)
            {
                // Unsubscribing first stops a replaced context from raising the static event
                // later.
                _gameplayContext.Initialized -= OnGameplayContextInitialized;
            }

            _gameplayContext = context;

            if (_gameplayContext != null)
            {
                // A null context is stored but not subscribed, so after clearing, no context
                // raises the event.
                _gameplayContext.Initialized += OnGameplayContextInitialized;
            }
        }

        public static void SetMissionsContext(IStrangeBaseContext context)
        {
            _missionsContext = context;
        }

        public static void SetMiniGameLauncherContext(IStrangeBaseContext context)
        {
            _miniGameLauncherContext = context;
        }

        public static void SetPinataMiniGameContext(IStrangeBaseContext context)
        {
            _pinataMiniGameContext = context;
        }

        public static void SetPopupContext(IStrangeBaseContext context)
        {
            _popupContext = context;
        }

        /// <summary>
        /// Only the gameplay context is exposed, for callers that need more than the listed
        /// services.
        /// </summary>
        public static IStrangeBaseContext GameplayContext
        {
            get { return _gameplayContext; }
        }

        #endregion Contexts

        #region Bootstrapper services

        /// <summary>
        /// Each read of a bootstrapper service calls GetInstance on the bootstrapper context. A
        /// caller that stores the result keeps that instance even after the context is replaced,
        /// while a fresh read follows the new context.
        /// </summary>
        public static ICoroutineService CoroutineService
        {
            get { return Resolve<ICoroutineService>(_bootstrapperContext); }
        }

        public static IFileCacheManager FileCacheManager
        {
            get { return Resolve<IFileCacheManager>(_bootstrapperContext); }
        }

        public static IAutoSpinController AutoSpinController
        {
            get { return Resolve<IAutoSpinController>(_bootstrapperContext); }
        }

        public static ILanguageManager LanguageManager
        {
            get { return Resolve<ILanguageManager>(_bootstrapperContext); }
        }

        public static IIncentiveManager IncentiveManager
        {
            get { return Resolve<IIncentiveManager>(_bootstrapperContext); }
        }

        public static TraceUtils.TraceLogManager TraceLogManager
        {
            get { return Resolve<TraceUtils.TraceLogManager>(_bootstrapperContext); }
        }

        public static IPirateKingsGameplayEventBus GameplayEventBus
        {
            get { return Resolve<IPirateKingsGameplayEventBus>(_bootstrapperContext); }
        }

        public static IPirateKingsAnimationsEventBus AnimationsEventBus
        {
            get { return Resolve<IPirateKingsAnimationsEventBus>(_bootstrapperContext); }
        }

        public static PirateKingsFacebook PirateKingsFacebook
        {
            get { return Resolve<PirateKingsFacebook>(_bootstrapperContext); }
        }

        public static IPirateAvatarsInventory PirateAvatarsInventory
        {
            get { return Resolve<IPirateAvatarsInventory>(_bootstrapperContext); }
        }

        public static AndroidInputManager AndroidInput
        {
            get { return Resolve<AndroidInputManager>(_bootstrapperContext); }
        }

        public static IFastSpinController FastSpinController
        {
            get { return Resolve<IFastSpinController>(_bootstrapperContext); }
        }

        public static ITextureUtils TextureUtils
        {
            get { return Resolve<ITextureUtils>(_bootstrapperContext); }
        }

        public static ResourceManager ResourceManager
        {
            get { return Resolve<ResourceManager>(_bootstrapperContext); }
        }

        public static CKMClient CkmClient
        {
            get { return Resolve<CKMClient>(_bootstrapperContext); }
        }

        public static LeaderboardDataManager LeaderboardDataManager
        {
            get { return Resolve<LeaderboardDataManager>(_bootstrapperContext); }
        }

        public static PowerupDataManager PowerupDataManager
        {
            get { return Resolve<PowerupDataManager>(_bootstrapperContext); }
        }

        public static PirateKings.Framework.Helpers.IPirateKingsConfigurationManager GameConfig
        {
            get { return Resolve<PirateKings.Framework.Helpers.IPirateKingsConfigurationManager>(_bootstrapperContext); }
        }

        #endregion Bootstrapper services

        #region Missions services

        /// <summary>
        /// Read from the missions context; returns default until SetMissionsContext has been given
        /// a context.
        /// </summary>
        public static PirateKings.Assets.Scripts.Framework.Managers.MissionCard.IMissionCardManager MissionCardManager
        {
            get { return Resolve<PirateKings.Assets.Scripts.Framework.Managers.MissionCard.IMissionCardManager>(_missionsContext); }
        }

        #endregion Missions services

        #region Gameplay services

        /// <summary>
        /// Gameplay services come from the gameplay context and follow it when SetGameplayContext
        /// swaps it.
        /// </summary>
        public static ILegacyInputManager InputManager
        {
            get { return Resolve<ILegacyInputManager>(_gameplayContext); }
        }

        public static IFriendsManager FriendsManager
        {
            get { return Resolve<IFriendsManager>(_gameplayContext); }
        }

        public static IBombStrikeService BombStrikeService
        {
            get { return Resolve<IBombStrikeService>(_gameplayContext); }
        }

        public static IMainMenuInteractionInterface MainMenuInterface
        {
            get { return Resolve<IMainMenuInteractionInterface>(_gameplayContext); }
        }

        public static ITimersService TimersService
        {
            get { return Resolve<ITimersService>(_gameplayContext); }
        }

        public static IGameCameraService GameCameraService
        {
            get { return Resolve<IGameCameraService>(_gameplayContext); }
        }

        public static AudioManager AudioManager
        {
            get { return Resolve<AudioManager>(_gameplayContext); }
        }

        public static ICollectionsService CollectionsService
        {
            get { return Resolve<ICollectionsService>(_gameplayContext); }
        }

        /// <summary>
        /// Bound by the album scene's context, cross-context; null until the album scene has loaded.
        /// </summary>
        public static IAlbumPageTurnerHandler AlbumPageTurnerHandler
        {
            get { return Resolve<IAlbumPageTurnerHandler>(_gameplayContext); }
        }

        /// <summary>
        /// Bound by the pack display scene's context, cross-context, as is the rewards manager.
        /// </summary>
        public static ICollectionPackOpeningView CollectionPackOpeningView
        {
            get { return Resolve<ICollectionPackOpeningView>(_gameplayContext); }
        }

        public static ICollectionsRewardsManager CollectionsRewardsManager
        {
            get { return Resolve<ICollectionsRewardsManager>(_gameplayContext); }
        }

        #endregion Gameplay services

        /// <summary>
        /// A missing context yields default(T), which is null for these interface and class types,
        /// instead of throwing. A present context answers through its own GetInstance.
        /// </summary>
        private static T Resolve<T>(IStrangeBaseContext context)
        {
            return context == null ? default(T) : context.GetInstance<T>();
        }

        /// <summary>
        /// Forwards the gameplay context's Initialized event. The handler is copied first so a
        /// listener removed at the same moment cannot cause a null call. Listeners on this static
        /// event stay referenced until they unsubscribe.
        /// </summary>
        private static void OnGameplayContextInitialized()
        {
            var handler = GameplayStrangeContextInitialized;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
