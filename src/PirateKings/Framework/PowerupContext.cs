/*
 * Builds a standalone context for the powerup store. It swaps the command binder for a
 * signal-aware one, binds popup data, a popup-closed signal and a FakeLegacyInputManager input
 * implementation, maps the store views to their mediators, and routes the buy button signal to
 * FakeBuyPowerupCommand. It overrides the lowercase mapBindings hook rather than MapBindings, and
 * does not call the base version.
 */
using PirateKings.Framework.Views;
using strange.extensions.context.api;
using strange.extensions.command.api;
using PirateKings.Framework.Mediators;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using UnityEngine;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;
using PirateKings.Input;
using PirateKings.Assets.Scripts.Framework.Views.Powerups;
using PirateKings.Assets.Scripts.Framework.Mediators.Powerups;
using PirateKings.Assets.Scripts.Framework.Signals.Powerups;
using PirateKings.Assets.Scripts.Framework.Commands.Powerups;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.DataTypes;

namespace PirateKings.Framework {
    public class PowerupContext : BaseMvcsContext
    {
        public PowerupContext(MonoBehaviour view) : base(view, true)
        {
        }

        protected override void mapBindings()
        {   
            BindServices();
            BindViewToMediators();
            BindSignals();
            BindSignalsToCommands();
        }

        private void BindServices()
        {
            injectionBinder.Bind<EmptyPopupData>().ToSingleton();
            injectionBinder.Bind<PopupClosedSignal>().ToSingleton();
            injectionBinder.Bind<ILegacyInputManager>().To<FakeLegacyInputManager>().ToSingleton();
        }

        private void BindViewToMediators()
        {
            mediationBinder.Bind<PowerupStoreView>().To<PowerupStoreMediator>();

            mediationBinder.Bind<PowerupStoreItemView>().To<PowerupStoreItemMediator>();
        }

        private void BindSignals()
        {
            // This is bound as a singleton without CrossContext, so one instance serves only this
            // context.
            injectionBinder.Bind<BuyPowerupButtonClickSignal>().ToSingleton();
        }

        private void BindSignalsToCommands()
        {
            commandBinder.Bind<BuyPowerupButtonClickSignal>().To<FakeBuyPowerupCommand>();
        }

        /// <summary>
        /// addCoreComponents runs before mapBindings during context startup. Swapping
        /// ICommandBinder for SignalCommandBinder here is what lets BindSignalsToCommands bind
        /// signal types such as BuyPowerupButtonClickSignal to commands.
        /// </summary>
        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            injectionBinder.Unbind<ICommandBinder>();
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>();
        }
    }
}
