/*
 * Sets up the dependency-injection context for the mission card screen: the constructor registers
 * the context with JellyServiceLocator, and MapBindings wires mediators, the view's manager
 * components, signals and signal-to-command routes in that fixed order. The services are component
 * instances already held by MissionCardContextView, so the view must have them assigned before
 * this context is built. Several navigation signals are bound cross-context, so other contexts can
 * dispatch or listen to the same instances.
 */
using MideRel;
using PirateKings.Assets.Scripts.Framework.Contexts.Views;
using PirateKings.Assets.Scripts.Framework.Managers.Mission_card;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Assets.Scripts.Framework.Mediators.MissionCard;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Framework.Commands.Missions;
using PirateKings.Framework;
using PirateKings.Framework.Signals.Missions.BuildIsland;
using PirateKings.Assets.Scripts.Framework.Views.MissionCard;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using PirateKings.Assets.Scripts.Framework.Commands.Missions.BuildIsland;
using PirateKings.Framework.Signals.Missions;
using PirateKings.Framework.Commands.Missions;

namespace PirateKings.Assets.Scripts.Framework.Contexts {
    public class MissionCardContext : BaseMvcsContext
    {
        private MissionCardContextView _view;

        public MissionCardContext(MissionCardContextView view) : base(view)
        {
            _view = view;
            JellyServiceLocator.SetMissionsContext(this);
        }

        protected override void MapBindings()
        {
            base.MapBindings();
            BindViewsToMediators();
            BindServices();
            BindSignals();
            // BindSignals runs first, so the singleton and cross-context signal bindings already
            // exist when commands are routed to those signal types.
            BindSignalsToCommands();
        }

        private void BindSignalsToCommands()
        {
            commandBinder.Bind<GoToTargetFromMissionCardSignal>().To<GoToTargetFromMissionCardCommand>();
            commandBinder.Bind<LoadBsTargetSceneSignal>().To<LoadBsTargetSceneCommand>();
            commandBinder.Bind<GoFromBsTargetToMissionCardSignal>().To<GoFromBsTargetToMissionCardCommand>();
            commandBinder.Bind<GoToMainSceneFromTargetSignal>().To<GoToMainSceneFromTargetCommand>();

            // Build island
            commandBinder.Bind<LoadBuildIslandTargetSceneSignal>().To<LoadBuildIslandTargetSceneCommand>();
            commandBinder.Bind<GoFromBuildIslandToMissionCardSignal>().To<GoFromBuildIslandToMissionCardCommand>();
        }

        private void BindServices()
        {
            // ToValue with ToSingleton hands out the component the view already holds rather than
            // creating a new one. None of these three bindings is cross-context, so only
            // injections within this context receive them.
            injectionBinder.Bind<MissionCardFxManager>().ToValue(_view.MissionCardFxManager).ToSingleton();
            injectionBinder.Bind<IMissionCardMapController>().ToValue(_view.MissionCardMapController).ToSingleton();
            injectionBinder.Bind<IMissionCardManager>().ToValue(_view.MissionCardManager).ToSingleton();
        }

        private void BindSignals()
        {
			injectionBinder.SafeBind<GoToMainSceneFromTargetSignal>().ToSingleton().CrossContext();
			injectionBinder.SafeBind<GoFromBsTargetToMissionCardSignal>().ToSingleton().CrossContext();
		    injectionBinder.SafeBind<GoFromBuildIslandToMissionCardSignal>().ToSingleton().CrossContext();

			// Build island
			injectionBinder.SafeBind<LoadBuildIslandTargetSceneSignal>().ToSingleton();
		    injectionBinder.SafeBind<InitBuildIslandSceneSuccessSignal>().ToSingleton().CrossContext();
        }


        private void BindViewsToMediators()
        {
            mediationBinder.Bind<MissionCardView>().To<MissionCardMediator>();
        }
    }
}
