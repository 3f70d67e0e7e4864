/*
 * Builds the gameplay scene's StrangeIoC context. The constructor keeps the scene view and its
 * input configuration. MapBindings then binds views to mediators, services, signals and
 * signal-to-command mappings, and after that each game feature, most of them through binding
 * helpers that receive this context and the view. Several bindings read switches and data held
 * from login, so some features and mediators exist only when those switches are on. Some services
 * and signals are marked cross-context so other contexts resolve the same objects. The last
 * mapping step resumes an unfinished mini-game reported by the login data.
 */
using ArabicSupport;
using Facebook.Unity;
using Firebase.Analytics;
using MideRel;
using PirateKings;
using PirateKings.Framework;
using PirateKings.Framework.Commands.Popups;
using PirateKings.Framework.Commands.ShareGame;
using PirateKings.Framework.Commands.Competitions;
using PirateKings.Framework.Commands.IncentiveReward;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals;
using PirateKings.Framework.Signals.Competitions;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.Signals.ShareGame;
using PirateKings.Framework.Signals.System;
using PirateKings.Framework.Signals.Tournaments;
using PirateKings.Framework.Signals.Tutorial;
using PirateKings.Framework.Views;
using PirateKings.Framework.BinderHelpers;
using PirateKings.Game.AutoSpin;
using PirateKings.FX;
using PirateKings.GUI;

using PirateKings.Assets.Scripts.Framework.Signals.Attack;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Signals.PremiumStore;
using PirateKings.Assets.Scripts.Framework.Signals.SpecialWheel;
using PirateKings.Assets.Scripts.Framework.Signals.FriendsConnect;
using PirateKings.Assets.Scripts.Framework.Signals.Billing;
using PirateKingsConfigurationEditor;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

using strange.extensions.mediation.impl;
using strange.framework.api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using PirateKings.Assets.Scripts.Managers;

using PirateKings.Assets.Scripts.Framework.Contexts.BinderHelpers;
using PirateKings.Assets.Scripts.Framework.Managers.ScreenActions;
using PirateKings.Assets.Scripts.Framework.Mediators.Leaderboard;
using PirateKings.Assets.Scripts.Framework.Mediators.NavButtons;
using PirateKings.Assets.Scripts.Framework.Mediators.Player;
using PirateKings.Assets.Scripts.Framework.Mediators.Powerups;
using PirateKings.Assets.Scripts.Framework.Mediators.PremiumStore;
using PirateKings.Assets.Scripts.Framework.Mediators.PromotionalNavButton;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.Gameplay.Islands;
using PirateKings.Assets.Scripts.Framework.Views.CashBar;
using PirateKings.Assets.Scripts.Framework.Views.Leaderboard;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Assets.Scripts.Framework.Views.NavButtons;
using PirateKings.Assets.Scripts.Framework.Views.Player;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using PirateKings.Assets.Scripts.Framework.Views.PremiumStore;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.IslandShop;
using PirateKings.Assets.Scripts.Framework.Views.TopWoodBar;
using PirateKings.Assets.Scripts.Framework.Commands.Attack;
using PirateKings.Assets.Scripts.Framework.Commands.Gameplay;
using PirateKings.Assets.Scripts.Framework.Commands.PremiumStore;
using PirateKings.Assets.Scripts.Framework.Commands.Tournaments;
using PirateKings.Assets.Scripts.Framework.Commands.Billing;
using PirateKings.Assets.Scripts.Framework.Commands.Tutorial;
using PirateKings.Assets.Scripts.Framework.Commands.FriendsConnect;
using PirateKings.Framework.Contexts.BinderHelpers;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Signals.Gameplay;
using PirateKings.Framework.Signals.Gameplay.Wheel;
using PirateKings.Framework.Signals.IncentiveReward;

using GameAnalyticsSDK;

namespace PirateKings.Framework
{
    public class GameplayContext : BaseMvcsContext
    {
        /// <summary>
        /// Read from the view in the constructor and bound as a singleton value in BindServices, so
        /// injected consumers get the scene's own configuration object.
        /// </summary>
        private PirateKingsClientInputManagerConfiguration _inputManagerConfig;
        /// <summary>
        /// Kept so the binding steps and helpers can hand scene objects (cameras, managers, views)
        /// to the injector as values.
        /// </summary>
        private GameplayContextView _view;

        public GameplayContext(GameplayContextView view) : base(view, false)
        {
            _inputManagerConfig = view.InputManagerConfig;
            _view = view;
        }

        // Unbind the default EventCommandBinder and rebind the SignalCommandBinder
        #region Binding
        protected override void MapBindings()
        {
            // The context is handed to the locator before any binding step runs.
            JellyServiceLocator.SetGameplayContext(this);

            // The order matters at the end: RecoverMiniGame runs last, after every service and
            // feature binding, because it resolves IMiniGameManager and starts a recovery that may
            // depend on what the earlier steps bound.
            BindViewToMediators();
            BindServices();
            BindSignals();
            BindSignalsToCommands();
            RegisterAndBindPowerupsTypes();
            RegisterAndBindCompetitions();
            RegisterAndBindTournaments();
            RegisterAndBindChallenges();
            RegisterAndBindRaceTournament();
            RegisterAndBindGiftingTypes();
            RegisterAndBindPirateQuestsFeature();
            RegisterAndBindBombStrikeFeature();
            RegisterAndBindMissionsIndicator();
            RegisterAndBindWinnersWheelFeature();
            RegisterAndBindCollectionsFeature();
            RecoverMiniGame();
        }

        /// <summary>
        /// A mini-game that the login hands back was given and not played to its end: it is played
        /// now, and the wheel screen's actions run after it.
        /// </summary>
        private void RecoverMiniGame()
        {
            // The checks run in a fixed priority and only the first match is recovered:
            // pick-until-fail data, then the three-chests info, then pinata data. If none is set,
            // nothing is started.
            IMiniGameManager miniGameManager = injectionBinder.GetInstance<IMiniGameManager>();
            LoginResponse loginResponse = LoginResponseContainer.LoginResponse;
            if (loginResponse.MgpufData != null)
                miniGameManager.StartMiniGameRecovery(new PirateKings.Framework.DataTypes.MiniGames.StartPickUntilFailRequest(loginResponse.MgpufData));
            else if (loginResponse.MgapInfo != null)
                miniGameManager.StartMiniGameRecovery(new PirateKings.Framework.DataTypes.MiniGames.StartMGAP3ChestsRequest());
            else if (LoginResponseContainer.PinataData != null)
                miniGameManager.StartMiniGameRecovery(new PirateKings.Framework.DataTypes.MiniGames.StartPinataMiniGameRequest(
                    new PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata.MiniGameAfterPurchasePinataData(LoginResponseContainer.PinataData)));
        }

        private void BindServices()
        {

            // The icon set is built once from the view's wheel icons and campaign icon and shared
            // as one value.
            injectionBinder.Bind<WheelSegmentEconomyIcons>().ToValue(new WheelSegmentEconomyIcons(_view.WheelEconomyIcons, _view.CashWheelCampaignIcon))
                .ToSingleton();
            injectionBinder.SafeBind<IAutoSpinTextController>().ToValue(_view.AutoSpinTextController).ToSingleton();
            // The controller is resolved back and initialized here, at bind time, rather than by
            // whatever injects it later.
            var autoSpinTextController = injectionBinder.GetInstance<IAutoSpinTextController>();
            autoSpinTextController.Initialize();


            // As in the bootstrapper, whose binding does not reach this context: the gameplay's
            // commands and mediators that download pictures each get their own cache manager.
            injectionBinder.Bind<PirateKings.Managers.Caching.IFileCacheManager>().To<PirateKings.Managers.Caching.MobileFileCacheManager>();
            injectionBinder.Bind<IPremiumStoreFxManager>().ToValue(_view.PremiumStoreFxManager).ToSingleton();
            injectionBinder.Bind<Services.Positioning.IGameElementsPositionService>().To<Services.Positioning.GameElementsPositionService>().ToSingleton();

            // Replaces any earlier binding of the context-wide injection binder with this
            // context's binder, shared cross-context, so other contexts resolving that key reach
            // the gameplay bindings.
            injectionBinder.Bind<PirateKingsClientInputManagerConfiguration>().ToValue(_inputManagerConfig).ToSingleton();
            injectionBinder.Unbind<ICrossContextInjectionBinder>();
            injectionBinder.Bind<ICrossContextInjectionBinder>().ToValue(this.injectionBinder).CrossContext().ToSingleton();

            // Resolving the singleton right after binding creates it now instead of on first
            // injection.
            injectionBinder.Bind<PirateKings.Input.UGUIInputManager>().ToSingleton();
            injectionBinder.GetInstance<PirateKings.Input.UGUIInputManager>();

            // Runs after the UGUI input manager exists and the input configuration is bound.
            BindLegacyInputManager();


            // Scene-wide instances from the singleton holder are bound as values, so injected
            // consumers and holder users share one object.
            injectionBinder.Bind<GUIManager>().ToValue(JellySingletonHolder<GUIManager, GUIManager>.Instance).ToSingleton();
            injectionBinder.Bind<TransitionManager>().ToValue(JellySingletonHolder<TransitionManager, TransitionManager>.Instance).ToSingleton();
            injectionBinder.Bind<TutorialManager>().ToValue(TutorialManager.Instance).ToSingleton();

            // Bound by type and therefore created lazily as a singleton on first request. It is
            // also added to the context's disposables list.
            injectionBinder.Bind<IGameScreensUiManager>().To<GameScreensUiManager>().ToSingleton();
            this.AddToDisposablesList<IGameScreensUiManager>();


            injectionBinder.Bind<SlotMachine>().ToValue(JellySingletonHolder<SlotMachine, SlotMachine>.Instance).ToSingleton();


            // Scene components from the view, such as the main menu controller, wood bar view,
            // island shop and FX managers, are bound as values.
            injectionBinder.Bind<IMainMenuInteractionInterface>().ToValue(_view.MainMenuController).ToSingleton();
            injectionBinder.Bind<ClaimProgressBarPowerupDecorator>().ToSingleton();


            injectionBinder.Bind<TopWoodBarView>().ToValue(_view.TopWoodBarView).ToSingleton();
            // The wood bar logic is a singleton built by the injector; it can receive the
            // TopWoodBarView value bound on the line above.
            injectionBinder.Bind<ITopWoodBar>().To<TopWoodBar>().ToSingleton();


            injectionBinder.Bind<OtherPlayerIslandManager>().ToValue(_view.OtherPlayerIslandManager).ToSingleton();

            // The holder is keyed by IWheel and Wheel, but the binding is for the concrete Wheel
            // type.
            injectionBinder.Bind<Wheel>().ToValue(JellySingletonHolder<IWheel, Wheel>.Instance).ToSingleton();

            injectionBinder.Bind<IPirateKingsButton>().ToValue(_view.PirateKingsButton).ToSingleton();

            injectionBinder.Bind<GameManager>().ToValue(JellySingletonHolder<GameManager, GameManager>.Instance).ToSingleton();

            injectionBinder.Bind<IslandShopSaleManager>().ToSingleton();

            injectionBinder.Bind<IslandShop>().ToValue(_view.IslandShop).ToSingleton();

            injectionBinder.Bind<AttackFxManager>().ToValue(_view.AttackFxManager).ToSingleton();

            injectionBinder.Bind<StealFxManager>().ToValue(_view.StealFxManager).ToSingleton();

            injectionBinder.Bind<CashBarView>().ToValue(_view.CashBarView).ToSingleton();

            injectionBinder.Bind<TopBarPinataIndicator>().ToValue(_view.PinataIndicatorView).ToSingleton();

            injectionBinder.Bind<FlyingStarManager>().ToValue(_view.FlyingStarManager).ToSingleton();

            // These three steps read the view's wheel, camera and raycast data, so they run after
            // the view-backed values above are bound.
            RegisterWheelBetsFeature();
            BindCameraService();
            BindGuiRaycastService();

            // Unbinding first leaves only the holder's instance under this key, shared
            // cross-context.
            injectionBinder.Unbind<AudioManager>();
            injectionBinder.Bind<AudioManager>().ToValue(JellySingletonHolder<AudioManager, AudioManager>.Instance).ToSingleton().CrossContext();
        }

        private void BindCameraService()
        {
            // Any earlier camera service binding is removed, so all contexts resolve this one
            // built from the scene's five cameras.
            injectionBinder.Unbind<IGameCameraService>();
            var cameraService = new GameCameraService(_view.GameWorldCamera,
                _view.GuiCamera,
                _view.TkCamera,
                _view.FxCamera,
                _view.FxBackgroundCamera);

            injectionBinder.Bind<IGameCameraService>().ToValue(cameraService).ToSingleton().CrossContext();
        }

        private void BindGuiRaycastService()
        {
            // Same replace-and-share pattern as the camera service, built from the view's raycast
            // data.
            injectionBinder.Unbind<IGuiRaycastService>();
            var guiRaycastService = new GuiRaycastService(_view.GuiRaycastServiceData);

            injectionBinder.Bind<IGuiRaycastService>().ToValue(guiRaycastService).ToSingleton().CrossContext();
        }

        private void RegisterWheelBetsFeature()
        {
            // The bet-wheel setup gets the login's bet wheel data together with the wheel and bet
            // controls views.
            WheelBetsBindingHelper.BindWheelBetFeature(this, LoginResponseContainer.LoginResponse.BetWheelsData, _view.WheelView, _view.BetControlsView);
        }

        private void RegisterAndBindPowerupsTypes()
        {
            // When power-ups are switched off at login, none of their bindings are made.
            if (!LoginResponseContainer.LoginResponse.Variables.powerups_enabled) return;
            
            PowerUpsBinderHelper.BindPowerUpFeature(this,_view);
        }

        private void RegisterAndBindTournaments()
        {
            TournamentsBindingHelper.BindTournamentsFeature(this, _view.TournamentsFxManager);
        }

        private void RegisterAndBindChallenges()
        {
            ChallengesBindingHelper.BindChallengesFeature(this);
        }

        private void RegisterAndBindRaceTournament()
        {
            RaceCompetitionBindingHelper.BindRaceCompetitionFeature(this);
        }

        private void RegisterAndBindCompetitions()
        {
            // The manager is a cross-context singleton registered for disposal. Its
            // end-of-competition signal is then mapped to the handling command.
            injectionBinder.SafeBind<ICompetitionManager>().To<CompetitionManager>().ToSingleton().CrossContext();
            this.AddToDisposablesList<ICompetitionManager>();
            commandBinder.Bind<HandleCompetitionEndSignal>().To<HandleCompetitionEndCommand>();

            // A competition response already held in the container is applied directly; otherwise
            // the manager runs its own Initialize.
            var competitionsManager = injectionBinder.GetInstance<ICompetitionManager>();
            if (ContestsContainer.ActiveCompetitionResponse != null)
                competitionsManager.SetupActiveCompetition(ContestsContainer.ActiveCompetitionResponse);
            else
                competitionsManager.Initialize();
        }

        private void RegisterAndBindGiftingTypes()
        {
            // The gifting switch is passed on, and the helper decides what to bind with it.
            GiftingBinderHelper.BindGiftingFeature(this, LoginResponseContainer.LoginResponse.Variables.gifting_enabled);
        }

        private void RegisterAndBindPirateQuestsFeature()
        {
            PirateQuestsBindingHelper.BindPirateQuestsFeature(this);
        }

        private void RegisterAndBindBombStrikeFeature()
        {
            BombStrikeMiniGameBindingHelper.BindBombStrikeFeature(this,_view);
        }

        private void RegisterAndBindMissionsIndicator()
        {
            MissionsIndicatorBindingHelper.BindIndicator(this);
        }

        private void RegisterAndBindWinnersWheelFeature()
        {
            WinnersWheelBindingHelper.BindWinnersWheelFeature(this,_view);
        }

        private void RegisterAndBindCollectionsFeature()
        {
            CollectionsBindingHelper.BindFeature(this, _view);
        }

        private void BindLegacyInputManager()
        {
            // Replaced rather than added: the old binding is removed and the legacy manager
            // becomes a cross-context singleton, registered for disposal.
            injectionBinder.Unbind<PirateKings.Input.ILegacyInputManager>();
            injectionBinder.Bind<PirateKings.Input.ILegacyInputManager>().To<PirateKings.Input.LegacyInputManager>()
                .ToSingleton().CrossContext();
            this.AddToDisposablesList<PirateKings.Input.ILegacyInputManager>();
        }

        private void BindViewToMediators()
        {
            // Each pair makes the mediation binder create the named mediator when a view of that
            // type registers with this context.
            mediationBinder.Bind<WheelBetSegmentView>().To<WheelBetSegmentMediator>();
            mediationBinder.Bind<PirateKings.GUI.Popups.ClaimProgressBarView>().To<PirateKings.GUI.Popups.ClaimProgressBarMediator>();

            mediationBinder.Bind<MainMenuView>().To<MainMenuMediator>();


            mediationBinder.Bind<MenuFreeChestVideoButtonView>().To<MenuFreeChestVideoButtonMediator>();
            mediationBinder.Bind<NavFreeChestVideoButtonView>().To<NavFreeChestVideoButtonMediator>();

            mediationBinder.Bind<PromoOrTournamentIconView>().To<PromoOrTournamentIconMediator>();
            mediationBinder.Bind<MyPirateAvatarsView>().To<MyPirateAvatarsMediator>();
            mediationBinder.Bind<PirateKings.Framework.Views.Indicators.GameIndicatorsView>().To<PirateKings.Framework.Mediators.Indicators.GameIndicatorsMediator>();
            mediationBinder.Bind<LeaderboardView>().To<LeaderboardMediator>();
            mediationBinder.Bind<PremiumStoreView>().To<PremiumStoreMediator>();

            mediationBinder.Bind<PromotionalNavButtonView>().To<PromotionalNavButtonMediator>();

            mediationBinder.Bind<PirateKings.Framework.Views.FriendsConnect.FriendsConnectView>().To<PirateKings.Framework.Mediators.FriendsConnect.FriendsConnectMediator>();

            mediationBinder.Bind<Framework.Views.FriendsConnect.MyMatiesView>().To<Framework.Mediators.FriendsConnect.MyMatiesMediator>();
            mediationBinder.Bind<PlayerResourcesStatusBarView>().To<PlayerResourcesStatusBarMediator>();
            mediationBinder.Bind<Framework.Views.FriendsConnect.MatiesRequestsView>().To<Framework.Mediators.FriendsConnect.MatiesRequestsMediator>();
            mediationBinder.Bind<DoubleHitPowerupView>().To<DoubleHitPowerupMediator>();
            mediationBinder.Bind<AddMatiesView>().To<AddMatiesMediator>();

            mediationBinder.Bind<PirateKings.Collections.Views.CollectionsNavButtonView>()
                .To<PirateKings.Collections.Mediators.CollectionsNavButtonMediator>();
            
            var variables = LoginResponseContainer.LoginResponse.Variables;

            // The fourth-shield tab needs both the fourth-shield and gifting switches from login.
            if (variables.fourth_shield_enabled && variables.gifting_enabled)
            {
                mediationBinder.Bind<SendFourthShieldTabView>().To<SendFourthShieldTabMediator>();
            }

            // The bombs counter gets its mediator only when the Bomb Strike feature is enabled.
            if (LoginResponseContainer.IsBombStrikeFeatureEnabled)
            {
                mediationBinder.Bind<BombsCounterView>().To<PirateKings.Assets.Scripts.Framework.Mediators.MiniGames.BombStrike.BombsCounterMediator>();
            }
        }

        private void BindSignals()
        {
            // Singleton signals give every dispatcher and listener the same instance, so a
            // dispatch reaches all added listeners.
            injectionBinder.Bind<CompleteIslandSignal>().ToSingleton();
            injectionBinder.Bind<ShareGameSignal>().ToSingleton();
            injectionBinder.Bind<SideMenuOpenStartSignal>().ToSingleton();
            injectionBinder.Bind<SideMenuClosedSignal>().ToSingleton();
            injectionBinder.Bind<WheelSpinStartSignal>().ToSingleton();
            injectionBinder.Bind<WheelSpinEndSignal>().ToSingleton();
            injectionBinder.Bind<PurchaseSpecialOfferBundleSignal>().ToSingleton();
            injectionBinder.Bind<StartSpecialWheelTutorialSignal>().ToSingleton();
            injectionBinder.Bind<StartAttackSequenceSignal>().ToSingleton();
            injectionBinder.Bind<AttackTargetSignal>().ToSingleton();
            injectionBinder.Bind<ReturnCrmNavButtonSignal>().ToSingleton();
            injectionBinder.Bind<ReturnCompetitionNavButtonSignal>().ToSingleton();
            injectionBinder.Bind<PirateKings.Framework.Signals.IncentiveReward.IncentivePirateAvatarRewardSequenceSignal>().ToSingleton();

            // This signal is rebound cross-context so other contexts share the gameplay instance.
            injectionBinder.Unbind<HideBombsIndicatorSignal>();
            injectionBinder.Bind<HideBombsIndicatorSignal>().ToSingleton().CrossContext();
        }

        private void BindSignalsToCommands()
        {
            commandBinder.Bind<CompleteIslandSignal>().To<CompleteIslandCommand>();
            commandBinder.Bind<ShareGameSignal>().To<ShareGameCommand>();
            // Signals bound cross-context here can be dispatched from other contexts and still run
            // this context's command.
            injectionBinder.Bind<CloseApplicationSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<CloseApplicationSignal>().To<CloseApplicationCommand>();
            commandBinder.Bind<ShowTournamentPopupSignal>().To<ShowTournamentPopupCommand>();
            commandBinder.Bind<ShowPromoPopupSignal>().To<ShowPromoPopupCommand>();
            injectionBinder.Bind<PromoPopupButtonClickSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<PromoPopupButtonClickSignal>().To<PromoPopupButtonClickCommand>();

            commandBinder.Bind<ShowPremiumStoreSignal>().To<ShowPremiumStoreCommand>();
            commandBinder.Bind<PlayIncentiveVideoSignal>().To<PlayIncentiveVideoCommand>();
            commandBinder.Bind<UpdateIncetiveRewardSignal>().To<UpdateIncetiveRewardCommand>();

            // The out-of-spins command sequence is mapped by a utility on the same command binder.
            OutOfSpinsSequenceUtil.OutOfSpinsSequenceBuilder(commandBinder);

            commandBinder.Bind<OpenFriendsConnectSignal>().To<OpenFriendsConnectCommand>();
           

            commandBinder.Bind<PurchaseSpecialOfferBundleSignal>().To<PurchaseSpecialOfferBundleCommand>();

            commandBinder.Bind<PurchasePromoPopupBundleSignal>().To<PurchasePromoPopupBundleCommand>();

            injectionBinder.Bind<ClaimEndTutorialRewardSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<ClaimEndTutorialRewardSignal>().To<ClaimEndTutorialRewardCommand>();

            injectionBinder.Bind<BuyProductSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<BuyProductSignal>().To<BuyProductCommand>();
            // InSequence runs InitBillingCommand before InitPirateKingsShopCommand for each
            // dispatch of the init signal.
            commandBinder.Bind<InitBillingSignal>().To<InitBillingCommand>().To<InitPirateKingsShopCommand>().InSequence();

            commandBinder.Bind<StartAttackSequenceSignal>().To<StartAttackSequenceCommand>();
            commandBinder.Bind<AttackTargetSignal>().To<AttackTargetCommand>();
            

            commandBinder.Bind<PirateKings.Assets.Scripts.Framework.Signals.ScreenActions.TriggerWheelScreenActionsSignal>()
                .To<PirateKings.Assets.Scripts.Framework.Commands.ScreenActions.TriggerWheelScreenActionsCommand>();

            // The verifier is injected and set on the billing manager before the init signal is
            // dispatched, so the billing init sequence runs with the verifier already in place.
            var purchaseVerifier = Assets.Scripts.Framework.Services.Billing.PurchaseVerifier.PirateKingsPurchaseVerifierFactory.CreatePirateKingsVerifier();
            injectionBinder.Inject(purchaseVerifier);
            injectionBinder.GetInstance<MideRel.Billing.Interfaces.IBillingManager>().Verifier = purchaseVerifier;
            injectionBinder.GetInstance<InitBillingSignal>().Dispatch();
        }

        private void EarlyInjects()
        {
            injectionBinder.GetInstance<IGameScreensUiManager>();
        }

        // Override addCoreComponents and change commandBinder to signalCommandBinder
        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            // Swapping in SignalCommandBinder is what lets commandBinder.Bind take signal types in
            // the mapping steps above; the base components are added first so the unbind has a
            // binding to replace.
            injectionBinder.Unbind<strange.extensions.command.api.ICommandBinder>();
            injectionBinder.Bind<strange.extensions.command.api.ICommandBinder>().To<strange.extensions.command.impl.SignalCommandBinder>().ToSingleton();
        }

        #endregion
    }
}
