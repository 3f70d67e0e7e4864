/*
 * Shows a promotion with the content and button textures from PromoPopupData and records Time.time
 * on enable. Every way out goes through CloseAndReportClick. It builds the click data from the
 * popup data first, closes the view, and then dispatches PromoPopupButtonClickSignal. The click
 * data copies the promotion's identity, pricing, bundle, card and store-restriction fields, and
 * adds the time shown and how the popup was left.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.Views.Popups;
using UnityEngine;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Both buttons close the promotion and report the click with the promotion's details: the
    /// action button as a call to action, the close button and the back button as closed.
    /// </summary>
    public class PromoPopupMediator : BasePopupMediator<PromoPopupData>
    {
        [Inject] public PromoPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public PromoPopupButtonClickSignal PromoPopupButtonClickSignal { get; set; }

        /// <summary>
        /// Time.time, in seconds since the game started, at the last OnEnabled. It is sent with
        /// every click as ShownAtTime.
        /// </summary>
        private float _shownAtTime;

        public override void OnEnabled()
        {
            base.OnEnabled();

            View.InitializeView(PopupData.ContentImageTexture, PopupData.ButtonImageTexture);
            // Set on each enable, so a reopened popup reports its latest showing, not its first.
            _shownAtTime = Time.time;
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Removing before adding keeps one handler per event if OnEnabled runs again.
            View.ActionButtonClicked -= ViewOnActionButtonClicked;
            View.ActionButtonClicked += ViewOnActionButtonClicked;
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            View.CloseButtonClicked += ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.ActionButtonClicked -= ViewOnActionButtonClicked;
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
        }

        private bool AndroidInputManagerOnClosePopup()
        {
            // The Android back counts as Closed, the same as the close button.
            CloseAndReportClick(PromoPopupDispatchMethod.Closed);
            return true;
        }

        private void ViewOnCloseButtonClicked()
        {
            CloseAndReportClick(PromoPopupDispatchMethod.Closed);
        }

        private void ViewOnActionButtonClicked()
        {
            CloseAndReportClick(PromoPopupDispatchMethod.CallToAction);
        }

        /// <summary>
        /// The popup closes before the click is reported, so whatever the click opens is not
        /// held back by the open promotion.
        /// </summary>
        private void CloseAndReportClick(PromoPopupDispatchMethod dispatchMethod)
        {
            // The click data is built before CloseView, from the values PopupData and _shownAtTime
            // hold at the moment of the click.
            PromoPopupClickData clickData = CreateClickData(dispatchMethod);
            CloseView(View);
            PromoPopupButtonClickSignal.Dispatch(clickData);
        }

        private PromoPopupClickData CreateClickData(PromoPopupDispatchMethod dispatchMethod)
        {
            // Fields are copied one by one, so a new PromoPopupData field reaches the signal's
            // listeners only if it is added here.
            return new PromoPopupClickData
            {
                PopupSerialNumber = PopupData.PopupSerialNumber,
                PopupGroupType = PopupData.PopupGroupType,
                PopupType = PopupData.PopupType,
                PremiumItemId = PopupData.PremiumItemId,
                BundleItems = PopupData.BundleItems,
                CardData = PopupData.CardData,
                IsOneTimeOffer = PopupData.IsOneTimeOffer,
                PromoPopupBundlePriceTier = PopupData.PromoPopupBundlePriceTier,
                ExtraData = PopupData.ExtraData,
                PromotionId = PopupData.PromotionId,
                PremiumItemType = PopupData.PremiumItemType,
                AppleIapItemIdsRestriction = PopupData.AppleIapItemIdsRestriction,
                GoogleIapItemIdsRestriction = PopupData.GoogleIapItemIdsRestriction,
                ShownAtTime = _shownAtTime,
                DispatchMethod = dispatchMethod
            };
        }
    }
}
