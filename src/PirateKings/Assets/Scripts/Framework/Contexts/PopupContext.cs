/*
 * Builds the popup injection context. It registers itself with JellyServiceLocator, replaces the
 * two popup manager bindings with cross-context singletons, and pairs each popup view type with
 * its mediator. MapBindings here does not call the base MapBindings, so it adds only the bindings
 * listed in it. When a popup view appears under this context, the mediation binder creates the
 * paired mediator for it.
 */
using PirateKings.Framework;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.Views;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using MideRel;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Assets.Scripts.Framework.Mediators.Popups;
using PirateKings.Assets.Scripts.Framework.Views.Challenges;
using PirateKings.Assets.Scripts.Framework.Mediators.Challanges;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using PirateKings.Assets.Scripts.Framework.Mediators.Powerups;

namespace PirateKings.Assets.Scripts.Framework.Contexts {
    public class PopupContext : BaseMvcsContext
    {

        private PopupContextView _view;

        public PopupContext(PopupContextView view) : base(view, false)
        {
            _view = view;
        }

        protected override void MapBindings()
        {
            JellyServiceLocator.SetPopupContext(this);

            // Both interfaces are unbound first, so bindings left by an earlier registration are
            // dropped before the new cross-context singletons are added, instead of sitting
            // alongside them.
            injectionBinder.Unbind<IActionPopupManager>();
            injectionBinder.Unbind<IPopupManager>();

            // The action popup manager is the instance already on PopupContextView. IPopupManager,
            // at the next binding, is a PopupManager that the injector creates once on first
            // request. CrossContext lets other contexts receive both.
            injectionBinder.Bind<IActionPopupManager>().ToValue(_view.ActionPopupManager).ToSingleton().CrossContext();

            injectionBinder.Bind<IPopupManager>().To<PopupManager>().ToSingleton().CrossContext();

            mediationBinder.Bind<PopupManagerView>().To<PopupManagerMediator>();

            mediationBinder.Bind<FreeChestPopupView>().To<FreeChestPopupMediator>();
            mediationBinder.Bind<PirateKings.Framework.Views.FriendsConnect.RemoveFriendPopupView>().To<PirateKings.Framework.Mediators.FriendsConnect.RemoveFriendPopupMediator>();
            mediationBinder.Bind<PirateKings.Framework.Views.AutoSpinTutorialPopupView>().To<PirateKings.Framework.Mediators.AutoSpinTutorialPopupMediator>();

            mediationBinder.Bind<AvatarEnterNamePopupView>().To<AvatarEnterNamePopupMediator>();
            mediationBinder.Bind<ExitApplicationPopupView>().To<ExitApplicationPopupMediator>();
            mediationBinder.Bind<FacebookDisconnectPopupView>().To<FacebookDisconnectPopupMediator>();
            mediationBinder.Bind<InsertFriendCodePopupView>().To<InsertFriendCodePopupMediator>();
            mediationBinder.Bind<InviteMatiesPopupView>().To<InviteMatiesPopupMediator>();
            mediationBinder.Bind<NewWheelBetMultiplierPopupView>().To<NewWheelBetMultiplierPopupMediator>();
            mediationBinder.Bind<NoFreeChestVideoPopupView>().To<NoFreeChestVideoPopupMediator>();
            mediationBinder.Bind<OutOfCashTheftPopupView>().To<OutOfCashTheftPopupMediator>();
            // The full namespace selects the PirateKings.Framework.Views.Popups version of
            // PromoPopupView for this binding.
            mediationBinder.Bind<PirateKings.Framework.Views.Popups.PromoPopupView>().To<PirateKings.Framework.Mediators.PromoPopupMediator>();
            mediationBinder.Bind<SendShieldToFriendView>().To<SendShieldToFriendMediator>();
            mediationBinder.Bind<TournamentPopupView>().To<TournamentPopupMediator>();
            mediationBinder.Bind<TriggeredPromoPopupView>().To<TriggeredPromoPopupMediator>();
            mediationBinder.Bind<TutorialEndPopupView>().To<TutorialEndPopupMediator>();
            mediationBinder.Bind<UpsalePopupView>().To<UpsalePopupMediator>();
            mediationBinder.Bind<WatchVideoPopupView>().To<WatchVideoPopupMediator>();

            // The challenge mediators live in different namespaces, and the fully qualified names
            // pick the exact mediator type for each view.
            mediationBinder.Bind<GenericChallengePopupView>().To<PirateKings.Framework.Mediators.GenericChallengePopupMediator>();
            mediationBinder.Bind<GenericChallengeResultsPopupView>().To<PirateKings.Assets.Scripts.Framework.Mediators.Popups.GenericChallengeResultsPopupMediator>();
            mediationBinder.Bind<RaffleChallengePopupView>().To<PirateKings.Framework.Mediators.RaffleChallengePopupMediator>();
            mediationBinder.Bind<PirateKings.Framework.Views.Popups.WinnersWheelInfoPopupView>().To<PirateKings.Framework.Mediators.Popups.WinnersWheelInfoPopupMediator>();

            mediationBinder.Bind<PirateKings.Framework.Views.Popups.WinnersWheelTimeUpPopupView>().To<PirateKings.Framework.Mediators.Popups.WinnersWheelTimeUpPopupMediator>();
            // PowerupStoreView and PowerupStoreItemView are also mapped in PowerupContext. Which
            // mapping applies depends on the context whose view the store sits under.
            mediationBinder.Bind<PowerupStoreItemView>().To<PowerupStoreItemMediator>();
            mediationBinder.Bind<PowerupStoreView>().To<PowerupStoreMediator>();
            mediationBinder.Bind<AddMatiesView>().To<AddMatiesMediator>();
            mediationBinder.Bind<MissionEndedPopupView>().To<MissionEndedPopupMediator>();

            mediationBinder.Bind<PirateKings.Framework.Views.Popups.MissionIntroPopupView>().To<PirateKings.Framework.Mediators.Popups.MissionIntroPopupMediator>();

            mediationBinder.Bind<PirateKings.Framework.Views.Popups.CollectionsTutorialIntroPopupView>().To<PirateKings.Framework.Mediators.Popups.CollectionsTutorialIntroPopupMediator>();


        }
    }
}
