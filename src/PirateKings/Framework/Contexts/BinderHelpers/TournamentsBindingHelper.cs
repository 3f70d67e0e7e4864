/*
 * Registers the tournament feature in a context: the effects manager is bound to the instance the
 * caller passes, four signals are bound as singletons, two of them are wired to commands, and then
 * the points sync service is bound, queued for disposal and initialized.
 */
using PirateKings.Assets.Scripts.Framework.Commands.Tournaments;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Tournaments;

namespace PirateKings.Framework.Contexts.BinderHelpers
{
    public class TournamentsBindingHelper
    {
        /// <summary>
        /// Binds the tournament effects, signals and commands, and starts the points sync, which
        /// is disposed with the context.
        /// </summary>
        public static void BindTournamentsFeature(BaseMvcsContext context, ITournamentsFxManager tournamentsFxManager)
        {
            context.InjectionBinder.SafeBind<ITournamentsFxManager>().ToValue(tournamentsFxManager);
            context.InjectionBinder.SafeBind<ConsumeTournamentPointsSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<SkullReachedCounterSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<ClaimTournamentPrizesSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<OpenTournamentLeaderboardFromCrmPopupSignal>().ToSingleton();

            // Only these two signals run commands; the other two signals are bound for injection
            // alone and reach only the listeners that subscribe to them.
            context.CommandBinder.Bind<ConsumeTournamentPointsSignal>().To<ConsumeTournamentPointsCommand>();
            context.CommandBinder.Bind<ClaimTournamentPrizesSignal>().To<ClaimTournamentPrizesCommand>();

            context.InjectionBinder.SafeBind<ITournamentPointsSyncService, TournamentPointsSyncService>().ToSingleton();
            // The service is queued for disposal before Initialize runs, so whatever Initialize
            // starts is already tied to the context's disposal.
            context.AddToDisposablesList<ITournamentPointsSyncService>();
            // GetInstance creates the singleton here, so the sync starts as soon as the feature is
            // bound rather than on first injection.
            context.InjectionBinder.GetInstance<ITournamentPointsSyncService>().Initialize();
        }
    }
}
