/*
 * Connects the view's Yes and No events and the Android back button while the popup is enabled,
 * and removes them on disable. Quitting is left entirely to whatever handles
 * CloseApplicationSignal.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Signals.System;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Yes quits the application; No or the back button closes the popup.
    /// </summary>
    public class ExitApplicationPopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public ExitApplicationPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public CloseApplicationSignal CloseApplicationSignal { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.YesButtonClicked += OnYesButtonClicked;
            View.NoButtonClicked += OnNoButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.YesButtonClicked -= OnYesButtonClicked;
            View.NoButtonClicked -= OnNoButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        /// <summary>
        /// Returns true in every case, once CloseView has been called.
        /// </summary>
        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnYesButtonClicked()
        {
            // The popup is not closed here; dispatching the signal is the only action taken on
            // Yes.
            CloseApplicationSignal.Dispatch();
        }

        private void OnNoButtonClicked()
        {
            CloseView(View);
        }
    }
}
