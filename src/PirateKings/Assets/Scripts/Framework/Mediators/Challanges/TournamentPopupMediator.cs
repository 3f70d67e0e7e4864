/*
 * Opens the tournament popup from its visual data and closes it on either the close button or the
 * Android close event. It subscribes while enabled and unsubscribes when disabled.
 */
using PirateKings.Assets.Scripts.Framework.Views.Challenges;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Challanges
{
    public class TournamentPopupMediator : BasePopupMediator<TournamentPopupData>
    {
        [Inject] public TournamentPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            View.InitializeView(PopupData.VisualData);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Each handler is removed before being added, so enabling again never attaches it
            // twice.
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            View.CloseButtonClicked += ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
        }

        /// <summary>
        /// Handles the Android close by closing this popup and returning true to the input manager.
        /// </summary>
        private bool AndroidInputManagerOnClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void ViewOnCloseButtonClicked()
        {
            CloseView(View);
        }
    }
}
