/*
 * Subscribes to the view's side-menu changes and to the Android back input, using remove-then-add
 * in OnRegister so that registering again does not add a second handler. Back presses are resolved
 * against the injected side menu, wood bar, transition state and popup services.
 */
using PirateKings.Assets.Scripts;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals;
using PirateKings.Framework.Views;
using PirateKings.GUI;
using PirateKings.GUI.MainMenu;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Forwards the view's side-menu changes to signals. Only SideMenuOpened and Closed are passed
    /// on, and every other state is dropped. The back button closes the open side menu or wood-bar
    /// content; on the bare wheel screen it asks whether to quit.
    /// </summary>
    public class MainMenuMediator : Mediator
    {
        [Inject]
        public MainMenuView View { get; set; }

        [Inject]
        public SideMenuOpenStartSignal SideMenuOpenStartSignal { get; set; }
        
        [Inject]
        public SideMenuClosedSignal SideMenuClosedSignal { get; set; }

        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IMainMenuInteractionInterface MainMenu { get; set; }
        [Inject] public ITopWoodBar TopWoodBar { get; set; }
        [Inject] public TransitionManager TransitionManager { get; set; }
        [Inject] public IActionPopupManager ActionPopupManager { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }
        [Inject] public ICoroutineService CoroutineService { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            View.SideMenuStateChanged -= OnSideMenuStateChanged;
            View.SideMenuStateChanged += OnSideMenuStateChanged;
            AndroidInputManager.OnCloseMenu -= OnBackButton;
            AndroidInputManager.OnCloseMenu += OnBackButton;
        }

        /// <summary>
        /// Removes the back-button handler so presses no longer reach this mediator after removal.
        /// </summary>
        public override void OnRemove()
        {
            AndroidInputManager.OnCloseMenu -= OnBackButton;
        }

        /// <summary>
        /// Checks in priority order and acts on the first match only: an open side menu, then open
        /// wood-bar content, then the exit prompt. The exit prompt is shown only on the wheel
        /// screen while no action popup is visible. Returns true when one of these acted and false
        /// when none applied.
        /// </summary>
        private bool OnBackButton()
        {
            if (MainMenu.IsMenuOpened)
            {
                MainMenu.Close();
            }
            else if (TopWoodBar.IsOpen)
            {
                // Close returns an enumerator, so it has to be run by the coroutine service to
                // take effect.
                CoroutineService.StartCoroutine(TopWoodBar.Close("BackButton"));
            }
            else if (TransitionManager.CurrentState == TransitionManager.TransitionState.Wheel && !ActionPopupManager.Visible)
            {
                PopupManager.ShowPopup(PopupNamesType.ExitApplication);
            }
            else
            {
                return false;
            }
            return true;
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
