/*
 * Shows an ended challenge's result from the popup data: the player's score, whether gifts are
 * unclaimed, and the visual data go to the view on each enable. Claim passes the gift info and the
 * login-flow flag to the claim signal. Close and the Android back button go straight to CloseView.
 */
using PirateKings.Assets.Scripts.Framework.Views.Challenges;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Signals.Challenges;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Claiming asks for the ended challenge's prizes and closes the popup.
    /// </summary>
    public class GenericChallengeResultsPopupMediator : BasePopupMediator<GenericChallengeEndPopupData>
    {
        [Inject] public GenericChallengeResultsPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public ClaimChallengePrizesSignal ClaimChallengePrizesSignal { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            // The view is filled from PopupData on every enable, before any handler is attached.
            View.InitializeView(PopupData.PlayerScore, PopupData.HasUnclaimedGifts, PopupData.VisualData);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Each handler is removed before it is added. Removing an absent handler does nothing,
            // so repeated calls still leave exactly one subscription per event.
            View.ClaimButtonClicked -= ViewOnClaimButtonClicked;
            View.ClaimButtonClicked += ViewOnClaimButtonClicked;
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            View.CloseButtonClicked += ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.ClaimButtonClicked -= ViewOnClaimButtonClicked;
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

        private void ViewOnClaimButtonClicked()
        {
            // Neither Close nor the back button dispatches this signal, so prizes are claimed only
            // through this button, and the popup closes right after the dispatch.
            ClaimChallengePrizesSignal.Dispatch(PopupData.GiftInfo, PopupData.IsOnLoginFlow);
            CloseView(View);
        }
    }
}
