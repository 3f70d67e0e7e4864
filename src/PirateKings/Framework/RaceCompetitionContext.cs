/*
 * The five panel views are bound by interface so the race managers and commands can inject them.
 * The four race managers are singletons. Launch passes RaceInitData to the competition manager
 * after the base launch.
 */
using PirateKings.Assets.Scripts.Framework.Managers.Race;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Framework.Commands.RaceCompetition;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.Signals.Race;

namespace PirateKings.Framework
{
    /// <summary>
    /// Context of the race scene. It makes the scene's views held by its context view injectable,
    /// binds the race's managers, the spin and sync signals to their commands, and on launch opens
    /// the race with the data the loading command left cross-context.
    /// </summary>
    public class RaceCompetitionContext : BaseMvcsContext
    {
        private readonly RaceCompetitionContextView _view;

        public RaceCompetitionContext(RaceCompetitionContextView view) : base(view)
        {
            _view = view;
        }

        protected override void MapBindings()
        {
            base.MapBindings();

            // ToValue hands out the panel instances already held by the context view, so every
            // injection gets the object placed in the scene rather than a new one.
            injectionBinder.Bind<IRaceInfoView>().ToValue(_view.InfoView).ToSingleton();
            injectionBinder.Bind<IRaceBetView>().ToValue(_view.BetView).ToSingleton();
            injectionBinder.Bind<IRaceLeaderboardView>().ToValue(_view.LeaderboardView).ToSingleton();
            injectionBinder.Bind<IRaceMilestonesView>().ToValue(_view.MilestonesView).ToSingleton();
            injectionBinder.Bind<IRaceChestsView>().ToValue(_view.ChestsView).ToSingleton();

            injectionBinder.Bind<IRaceBetManager>().To<RaceBetManager>().ToSingleton();
            injectionBinder.Bind<IRaceMilestonesManager>().To<RaceMilestonesManager>().ToSingleton();
            injectionBinder.Bind<IRaceLeaderboardManager>().To<RaceLeaderboardManager>().ToSingleton();
            injectionBinder.Bind<IRaceCompetitionManager>().To<RaceCompetitionManager>().ToSingleton();
            // Of the managers bound here, only the competition manager is added to the context's
            // disposables list.
            AddToDisposablesList<IRaceCompetitionManager>();

            injectionBinder.Bind<SpinRaceCompetitionWheelSignal>().ToSingleton();
            injectionBinder.Bind<RaceSyncTimerTickSignal>().ToSingleton();
            // Neither command binding has Once(), as the prelogin attribution command does, so
            // every dispatch of these signals runs its command.
            commandBinder.Bind<SpinRaceCompetitionWheelSignal>().To<SpinRaceCompetitionWheelCommand>();
            commandBinder.Bind<RaceSyncTimerTickSignal>().To<SyncRaceCompetitionCommand>();
        }

        public override void Launch()
        {
            base.Launch();
            // base.Launch runs first, so the bindings above exist before InitializeRace. This
            // context does not bind RaceInitData, so it must already be resolvable here.
            injectionBinder.GetInstance<IRaceCompetitionManager>().InitializeRace(injectionBinder.GetInstance<RaceInitData>());
        }
    }
}
