using PirateKings.Assets.Scripts.Framework.Commands.Missions;
using PirateKings.Assets.Scripts.Framework.Mediators.Missions;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Framework.Views.Missions;
using PirateKings.Framework.Services;
using PirateKings.Game.Missions;

namespace PirateKings.Framework.Contexts.BinderHelpers
{
    public class MissionsIndicatorBindingHelper
    {
        public MissionsIndicatorBindingHelper()
        {
        }

        /// <summary>
        /// Binds the missions service, the mission signals shared with the card and target scenes,
        /// the commands that open the card, show the intro, end a mission and leave the card, and
        /// the indicator's mediator. The active mission is asked for at once, so the indicator finds
        /// it with its timer.
        /// </summary>
        public static void BindIndicator(BaseMvcsContext context)
        {
            context.MediationBinder.Bind<MissionsIndicatorView>().To<MissionsIndicatorMediator>();

            context.InjectionBinder.SafeBind<LoadMissionSceneSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<MissionTimerEndedSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<HandleMissionEndSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<StartNextMissionSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<EndMissionSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<ShowMissionIntroSignal>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<GoToMainSceneFromMissionCardSignal>().ToSingleton().CrossContext();

            context.InjectionBinder.SafeBind<IMissionBundleLoader, MissionBundleLoader>().ToSingleton().CrossContext();
            context.InjectionBinder.SafeBind<IMissionsService, MissionsService>().ToSingleton().CrossContext();
            context.AddToDisposablesList<IMissionsService>();

            context.CommandBinder.Bind<LoadMissionSceneSignal>().To<LoadMissionSceneCommand>();
            context.CommandBinder.Bind<ShowMissionIntroSignal>().To<ShowMissionIntroCommand>();
            context.CommandBinder.Bind<HandleMissionEndSignal>().To<HandleMissionEndCommand>();
            context.CommandBinder.Bind<GoToMainSceneFromMissionCardSignal>().To<GoToMainSceneFromMissionCardCommand>();

            var missionsService = context.InjectionBinder.GetInstance<IMissionsService>();
            if (missionsService.HasReachedMinIslandLevel)
            {
                missionsService.GetActiveMission();
            }
        }
    }
}
