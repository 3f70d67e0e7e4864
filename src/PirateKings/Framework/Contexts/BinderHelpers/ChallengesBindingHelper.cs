/*
 * Registers the challenge feature in a context: the counter view's mediator, the art loader, the
 * signals and their commands. It then creates and starts the points sync service, in an order that
 * has to be kept: bind first, register for disposal, then resolve and initialize.
 */
using PirateKings.Framework.Commands.Challenges;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Challenges;
using PirateKings.Framework.Views;
using PirateKings.Game.Challenges;

namespace PirateKings.Framework.Contexts.BinderHelpers
{
    public class ChallengesBindingHelper
    {
        /// <summary>
        /// Binds the challenge art loader, signals and commands, and starts the points sync,
        /// which is disposed with the context.
        /// </summary>
        public static void BindChallengesFeature(BaseMvcsContext context)
        {
            context.MediationBinder.Bind<ChallengeCounterView>().To<ChallengeCounterMediator>();
            context.InjectionBinder.SafeBind<IChallengeBundleLoader, ChallengeBundleLoader>().ToSingleton();
            context.InjectionBinder.SafeBind<ShowChallengePopupSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<ConsumeChallengePointsSignal>().ToSingleton();
            // Only the claim signal is cross-context, so other contexts receive the same instance
            // and can dispatch it to the command bound below.
            context.InjectionBinder.SafeBind<ClaimChallengePrizesSignal>().ToSingleton().CrossContext();

            context.CommandBinder.Bind<ShowChallengePopupSignal>().To<ShowChallengePopupCommand>();
            context.CommandBinder.Bind<ClaimChallengePrizesSignal>().To<ClaimChallengePrizesCommand>();

            context.InjectionBinder.SafeBind<IChallengePointsSyncService, ChallengePointsSyncService>().ToSingleton();
            context.AddToDisposablesList<IChallengePointsSyncService>();
            // Initialize runs only after the binding exists, so GetInstance can resolve it. Being
            // a singleton, it is the same instance that other injections receive.
            context.InjectionBinder.GetInstance<IChallengePointsSyncService>().Initialize();
        }
    }
}
