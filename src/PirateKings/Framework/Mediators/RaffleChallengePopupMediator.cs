/*
 * Shows a raffle challenge with the player's score, remaining seconds and visual data, all handed
 * to the view once on enable. The close button and the Android back both close it through
 * CloseView.
 */
using PirateKings.Assets.Scripts.Framework.Views.Challenges;
using PirateKings.Framework.DataTypes;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Unlike the generic challenge popup, it passes the time to the view once and runs no
    /// countdown of its own.
    /// </summary>
    public class RaffleChallengePopupMediator : BasePopupMediator<RaffleChallengePopupData>
    {
        [Inject] public RaffleChallengePopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            View.InitializeView(PopupData.PlayerScore, PopupData.RemainingSeconds, PopupData.VisualData);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Removing before adding keeps one handler per event across repeated enables.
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
