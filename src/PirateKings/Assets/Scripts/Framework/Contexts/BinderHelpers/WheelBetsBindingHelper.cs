/*
 * Binds the wheel bets feature. The passed wheel and bet control views become singleton values,
 * and the controller becomes a singleton that is also added to the disposables list. The
 * controller is resolved at once but only queued on the context's initialize-on-start list, not
 * initialized here.
 */
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Framework;
using PirateKings.Framework.GameElements;
using PirateKings.Framework.Services;
using PirateKings.Framework.Views;
using PirateKings.Web_Service.ServerObjects.Wheel;
using UnityEngine;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Commands;

namespace PirateKings.Assets.Scripts.Framework.Contexts.BinderHelpers
{
    public static class WheelBetsBindingHelper
    {
        public static void BindWheelBetFeature(
            BaseMvcsContext context,
            BetWheelsData betsWheelLoginData,
            PirateKingWheelView wheel,
            PirateKingsSpinBetControlsView betControls)
        {
            // ToValue binds the given objects, so every injection of these interfaces returns
            // these exact views.
            context.InjectionBinder.Bind<IPirateKingsWheel>().ToValue(wheel).ToSingleton();
            context.InjectionBinder.Bind<IPirateKingsSpinBetControls>().ToValue(betControls).ToSingleton();
            context.InjectionBinder.Bind<IWheelBetsController>().To<WheelBetsController>().ToSingleton();
            context.AddToDisposablesList<IWheelBetsController>();

            // The as cast yields null if the controller does not implement
            // IInitializedOnStartService, and that null is what gets queued.
            var wheelService = context.InjectionBinder.GetInstance<IWheelBetsController>() as IInitializedOnStartService;
            context.AddToInitializeOnStartList(wheelService);
        }
    }
}
