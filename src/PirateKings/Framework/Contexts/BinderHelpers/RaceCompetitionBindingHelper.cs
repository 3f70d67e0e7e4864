/*
 * Wires the race competition feature: a mediator for the race counter view, three signals bound as
 * singletons, and one command per signal. Dispatching a signal then runs its mapped command.
 */
namespace PirateKings.Framework.Contexts.BinderHelpers
{
    using PirateKings.Framework.Commands.RaceCompetition;
    using PirateKings.Framework.Mediators;
    using PirateKings.Framework.Signals.Race;
    using PirateKings.Framework.Views;

    public class RaceCompetitionBindingHelper
    {
        public RaceCompetitionBindingHelper()
        {
        }

        public static void BindRaceCompetitionFeature(BaseMvcsContext context)
        {
            context.MediationBinder.Bind<RaceCounterView>().To<RaceCounterMediator>();
            // SafeBind clears any previous binding first. The load signal stays local, while the
            // claim and exit signals below are shared across contexts.
            context.InjectionBinder.SafeBind<LoadRaceCompetitionSceneSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<ClaimRaceCompetitionSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<ExitRaceCompetitionSceneSignal>().ToSingleton().CrossContext();

            // Each signal is mapped to its command, so code that dispatches the signal triggers
            // that command.
            context.CommandBinder.Bind<LoadRaceCompetitionSceneSignal>().To<LoadRaceCompetitionSceneCommand>();
            context.CommandBinder.Bind<ClaimRaceCompetitionSignal>().To<ClaimRaceCompetitionCommand>();
            context.CommandBinder.Bind<ExitRaceCompetitionSceneSignal>().To<ExitRaceCompetitionSceneCommand>();
        }
    }
}
