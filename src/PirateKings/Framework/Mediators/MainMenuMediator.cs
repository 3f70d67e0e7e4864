using PirateKings.Framework.Signals;
using PirateKings.Framework.Views;
using PirateKings.GUI.MainMenu;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Forwards the view's side-menu changes to signals. Only SideMenuOpened and Closed are passed
    /// on, and every other state is dropped.
    /// </summary>
    public class MainMenuMediator : Mediator
    {
        [Inject]
        public MainMenuView View { get; set; }

        [Inject]
        public SideMenuOpenStartSignal SideMenuOpenStartSignal { get; set; }
        
        [Inject]
        public SideMenuClosedSignal SideMenuClosedSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            // Removing before adding keeps one handler if OnRegister runs again.
            View.SideMenuStateChanged -= OnSideMenuStateChanged;
            View.SideMenuStateChanged += OnSideMenuStateChanged;
        }

        private void OnSideMenuStateChanged(MainMenuState state)
        {
            switch (state)
            {
                case MainMenuState.SideMenuOpened:
                    SideMenuOpenStartSignal.Dispatch(state);
                    break;

                case MainMenuState.Closed:
                    SideMenuClosedSignal.Dispatch(state);
                    break;
            }
        }
    }
}
