using PirateKings.Assets.Scripts.Framework.Mediators.Gifting;
using PirateKings.Framework.Commands.Gifting;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Framework.Mediators.Gifting;
using PirateKings.Framework.Signals.Gifting;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.Views.Gifting;
using PirateKings.Game.Events;
using PirateKings.Managers.Friends;
using PirateKings.Managers.Gifting;

namespace PirateKings.Framework.BinderHelpers
{
    /// <summary>
    /// The friends manager and the friends event bus are bound whatever the flag says: the friends
    /// screens and popups, attacks and the leaderboard read them. The gifting manager, its event
    /// bus, views and signals are bound only when gifting is enabled.
    /// </summary>
    public static class GiftingBinderHelper
    {
        public static void BindGiftingFeature(BaseMvcsContext context, bool isGiftingEnabled)
        {
            BindFriends(context);
            if (!isGiftingEnabled)
            {
                return;
            }

            context.InjectionBinder.SafeBind<IGiftingEventBus, GiftingEventBus>().ToSingleton();
            context.InjectionBinder.SafeBind<IGiftingManager, GiftingManager>().ToSingleton();
            context.AddToDisposablesList<IGiftingManager>();
            context.AddToInitializeOnStartList((IInitializedOnStartService)context.GetInstance<IGiftingManager>());

            context.CommandBinder.Bind<OpenGiftingViewSignal>().To<OpenGiftingViewCommand>();
            // The send-shield popup of the popup context dispatches it to the fourth-shield tab.
            context.InjectionBinder.SafeBind<SendFourthShieldSignal>().ToSingleton().CrossContext();

            context.MediationBinder.Bind<GiftingIndicatorView>().To<GiftingIndicatorMediator>();
            context.MediationBinder.Bind<SendGiftsView>().To<SendGiftsMediator>();
            context.MediationBinder.Bind<GiftsView>().To<GiftsMediator>();
            context.MediationBinder.Bind<ClaimGiftsView>().To<ClaimGiftsMediator>();
            context.MediationBinder.Bind<GiftForClaimView>().To<GiftForClaimMediator>();
        }

        /// <summary>
        /// Cross-context, so the popup context's friend popups get the same manager; the friends
        /// are loaded at once.
        /// </summary>
        private static void BindFriends(BaseMvcsContext context)
        {
            context.InjectionBinder.SafeBind<IFriendsManager, FriendsManager>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<IFriendsConnectorEventBus, FriendsConnectorEventBus>().ToSingleton().CrossContext();
            context.GetInstance<IFriendsManager>().LoadFriends();
        }
    }
}
