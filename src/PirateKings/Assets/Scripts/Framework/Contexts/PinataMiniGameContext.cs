/*
 * Sets up the injection context for the pinata mini game. The constructor registers the context
 * with JellyServiceLocator, and MapBindings exposes the manager, effects, UI and pinata view
 * components held by PinataMiniGameContextView as singletons. The ready-button signal is the only
 * signal bound here, and it is shared with other contexts.
 */
using MideRel;
using PirateKings.Assets.Scripts.Framework.Contexts.Views;
using PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata;
using PirateKings.Framework;
using strange.extensions.context.api;
using strange.extensions.injector.api;

namespace PirateKings.Assets.Scripts.Framework.Contexts {
    public class PinataMiniGameContext : BaseMvcsContext
    {

        private PinataMiniGameContextView _view;

        public PinataMiniGameContext(PinataMiniGameContextView view) : base(view)
        {
            _view = view;
            JellyServiceLocator.SetPinataMiniGameContext(this);

        }

        protected override void MapBindings()
        {
            base.MapBindings();
            BindViewsToMediators();
            BindServices();
            BindSignals();
            BindSignalsToCommands();
        }

        private void BindSignalsToCommands()
        {
        }

        private void BindServices()
        {
            injectionBinder.Bind<IPinataMiniGameManager>().ToValue(_view.PinataMiniGameManager).ToSingleton();
            injectionBinder.Bind<IPinataMiniGameFxManager>().ToValue(_view.PinataMiniGameFxManager).ToSingleton();
            injectionBinder.Bind<IPinataMiniGameUIManager>().ToValue(_view.PinataMiniGameUiManager).ToSingleton();

            // This is bound by its concrete view type rather than an interface, so injection
            // points must ask for PinataMiniGamePinataView itself.
            injectionBinder.Bind<PinataMiniGamePinataView>().ToValue(_view.PinataMiniGamePinataView).ToSingleton();
        }

        private void BindSignals()
        {
            // Any existing binding is removed first, so the signal is bound fresh as a
            // cross-context singleton each time this context maps bindings.
            injectionBinder.Unbind<PinataReadyButtonPressedSignal>();
            injectionBinder.Bind<PinataReadyButtonPressedSignal>().ToSingleton().CrossContext();
        }


        private void BindViewsToMediators()
        {
        }
    }
}
