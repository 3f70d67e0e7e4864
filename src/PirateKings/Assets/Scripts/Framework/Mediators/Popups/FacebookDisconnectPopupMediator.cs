/*
 * Connects the view's Disconnect and Cancel events and the Android back button while the popup is
 * enabled, and removes them on disable. The injected Facebook service is used only for the logout
 * call.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Facebook;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Disconnect logs the player out of Facebook and closes the popup; Cancel or the back button
    /// only closes it.
    /// </summary>
    public class FacebookDisconnectPopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public FacebookDisconnectPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IPirateKingsFacebook PirateKingsFacebook { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.DisconnectButtonClicked += OnDisconnectButtonClicked;
            View.CancelButtonClicked += OnCancelButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.DisconnectButtonClicked -= OnDisconnectButtonClicked;
            View.CancelButtonClicked -= OnCancelButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        /// <summary>
        /// Returns true in every case, after CloseView.
        /// </summary>
        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnDisconnectButtonClicked()
        {
            // Logout is called with null and its outcome is not awaited here. The popup closes as
            // soon as the call returns, whether or not the logout has finished.
            PirateKingsFacebook.Logout(null);
            CloseView(View);
        }

        private void OnCancelButtonClicked()
        {
            CloseView(View);
        }
    }
}
