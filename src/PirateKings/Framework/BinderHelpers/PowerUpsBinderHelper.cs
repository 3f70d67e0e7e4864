/*
 * Wires the power-up feature into one gameplay context. Scene objects from the view become
 * singletons, views are paired with their mediators, and the buy signal is mapped to its command.
 * The power-up manager is created during binding and handed to the context for disposal. The
 * effects manager is resolved at the end, so it is created during binding instead of on its first
 * injection.
 */
namespace PirateKings.Framework.BinderHelpers
{
    using PirateKings.Assets.Scripts.Framework.Services;
    using PirateKings.Framework.Services;
    using PirateKings.Game.Events;

    public static class PowerUpsBinderHelper
    {
        /// <summary>
        /// These bindings belong to the given context only (no CrossContext), so other contexts
        /// cannot inject them; only the buy signal, which the store popup's items dispatch, is
        /// cross-context. The view's fields must be populated before this call.
        /// </summary>
        public static void BindPowerUpFeature(BaseMvcsContext context, GameplayContextView view)
        {
            // ToValue binds the view's existing component, so the binder never constructs a
            // PowerupFxManager.
            context.injectionBinder.Bind<PowerupFxManager>().ToValue(view.PowerupFxManager).ToSingleton();
            context.injectionBinder.Bind<IPowerupsEventBus>().To<PowerupsEventBus>().ToSingleton();
            // The icons data is built a single time here from the view's sprite config and then
            // shared as a singleton.
            context.injectionBinder.Bind<Assets.Scripts.Framework.DataTypes.Powerups.PowerupIconsData>().ToValue(new Assets.Scripts.Framework.DataTypes.Powerups.PowerupIconsData(view.PowerupSpritesConfig)).ToSingleton();

            context.mediationBinder.Bind<Views.PowerupsIndicatorView>().To<Mediators.PowerupsIndicatorMediator>();
            context.mediationBinder.Bind<PowerupStoreView>().To<Mediators.PowerupStoreMediator>();
            context.mediationBinder.Bind<Assets.Scripts.Framework.Views.Powerups.PowerupStoreItemView>().To<Assets.Scripts.Framework.Mediators.Powerups.PowerupStoreItemMediator>();
            context.mediationBinder.Bind<Assets.Scripts.Framework.Views.Popups.BuyFasterMinersPowerupPopupView>().To<Assets.Scripts.Framework.Mediators.Popups.BuyFasterMinersPowerupPopupMediator>();

            context.injectionBinder.Bind<Assets.Scripts.Framework.Signals.Powerups.BuyPowerupButtonClickSignal>().ToSingleton().CrossContext();
            context.commandBinder.Bind<Assets.Scripts.Framework.Signals.Powerups.BuyPowerupButtonClickSignal>().To<Assets.Scripts.Framework.Commands.Powerups.BuyPowerupCommand>();

            // Runs after the signal-to-command mapping; the manager instance is created inside
            // this call.
            RegisterPowerupsManager(context);
            context.injectionBinder.GetInstance<PowerupFxManager>();
        }

        private static void RegisterPowerupsManager(BaseMvcsContext context)
        {
            // The bootstrap context also registers a cross-context IPowerupManager; this binding
            // belongs only to the given context.
            context.injectionBinder.Bind<IPowerupManager>().To<PowerupManager>().ToSingleton();
            // Resolved immediately so this context can track the instance in its disposables list.
            IPowerupManager powerupManager = context.GetInstance<IPowerupManager>();
            context.AddToDisposablesList(powerupManager);
        }
    }
}
