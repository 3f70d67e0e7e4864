using System;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Collections;
using PirateKings.Collections.Views;
using PirateKings.Framework;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Timers;
using PirateKings.Game.AutoSpin;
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

        public static void SetGameplayContext(IStrangeBaseContext context)
        {
            if (_gameplayContext != null)
            {
                _gameplayContext.Initialized -= OnGameplayContextInitialized;
            }

            _gameplayContext = context;

            if (_gameplayContext != null)
            {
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

        public static IStrangeBaseContext GameplayContext
        {
            get { return _gameplayContext; }
        }

        #endregion Contexts

        #region Bootstrapper services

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

        #endregion Bootstrapper services

        #region Gameplay services

        public static ILegacyInputManager InputManager
        {
            get { return Resolve<ILegacyInputManager>(_gameplayContext); }
        }

        public static IFriendsManager FriendsManager
        {
            get { return Resolve<IFriendsManager>(_gameplayContext); }
        }

        public static ITimersService TimersService
        {
            get { return Resolve<ITimersService>(_gameplayContext); }
        }

        public static IGameCameraService GameCameraService
        {
            get { return Resolve<IGameCameraService>(_gameplayContext); }
        }

        public static IBombStrikeService BombStrikeService
        {
            get { return Resolve<IBombStrikeService>(_gameplayContext); }
        }

        public static ICollectionsService CollectionsService
        {
            get { return Resolve<ICollectionsService>(_gameplayContext); }
        }

        public static ICollectionsRewardsManager CollectionsRewardsManager
        {
            get { return Resolve<ICollectionsRewardsManager>(_gameplayContext); }
        }

        public static ICollectionPackOpeningView CollectionPackOpeningView
        {
            get { return Resolve<ICollectionPackOpeningView>(_gameplayContext); }
        }

        public static IAlbumPageTurnerHandler AlbumPageTurnerHandler
        {
            get { return Resolve<IAlbumPageTurnerHandler>(_gameplayContext); }
        }

        #endregion Gameplay services

        public static IMissionCardManager MissionCardManager
        {
            get { return Resolve<IMissionCardManager>(_missionsContext); }
        }

        private static T Resolve<T>(IStrangeBaseContext context)
        {
            return context == null ? default(T) : context.GetInstance<T>();
        }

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
