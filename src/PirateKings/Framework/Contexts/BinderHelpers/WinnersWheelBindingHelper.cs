/*
 * Registers the winners wheel feature with a context. It binds the view manager from the gameplay
 * view and all of the feature's signals as singletons. Only when the login data enables the
 * feature does it map signals to commands and start the campaign at once by dispatching its
 * initiation signal.
 */
using PirateKings.Assets.Scripts.Framework.Commands.WinnersWheel;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel;
using PirateKings.Framework.Commands.WinnersWheel;
using PirateKings.Framework.Signals.WinnersWheel;
using strange.extensions.injector.api;

namespace PirateKings.Framework.Contexts.BinderHelpers
{
    public class WinnersWheelBindingHelper
    {
        public static void BindWinnersWheelFeature(BaseMvcsContext context, GameplayContextView view)
        {
            // Binds the manager instance the view already holds, so every injection of
            // IWinnersWheelViewManager receives that same object.
            context.InjectionBinder.Bind<IWinnersWheelViewManager>().ToValue(view.WinnersWheelViewManager).ToSingleton();
            // These signals are bound even when the feature is disabled, so their injections still
            // resolve without any commands attached.
            context.InjectionBinder.SafeBind<WinnersWheelInitiationEndedSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<InitiateWinnersWheelCampaignSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<UpdateWinnersWheelProgressSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<WinnersWheelCompletionFlowEndedSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<CompleteWinnersWheelBarSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<ShowWinnersWheelTimeUpSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<ShowWinnersWheelInfoSignal>().ToSingleton();
            context.InjectionBinder.SafeBind<ShowWinnersWheelEndCampaignSignal>().ToSingleton();

            if (LoginResponseContainer.IsWinnersWheelFeatureEnabled)
            {
                context.CommandBinder.Bind<InitiateWinnersWheelCampaignSignal>().To<InitiateWinnersWheelCampaignCommand>();
                context.CommandBinder.Bind<UpdateWinnersWheelProgressSignal>().To<UpdateWinnersWheelProgressCommand>();
                context.CommandBinder.Bind<CompleteWinnersWheelBarSignal>().To<CompleteWinnersWheelBarCommand>();
                // The info and time-up signals both run the same popup command.
                context.CommandBinder.Bind<ShowWinnersWheelInfoSignal>().To<ShowWinnersWheelPopupCommand>();
                context.CommandBinder.Bind<ShowWinnersWheelTimeUpSignal>().To<ShowWinnersWheelPopupCommand>();

                // The dispatch must come after the command bindings above; otherwise the
                // initiation command would not run.
                InitiateWinnersWheelCampaignSignal initiateWinnersWheelCampaignSignal = context.InjectionBinder.GetInstance<InitiateWinnersWheelCampaignSignal>();
                initiateWinnersWheelCampaignSignal.Dispatch();
            }
        }
    }
}
