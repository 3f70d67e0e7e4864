/*
 * Shows the news item carried in the popup data. OK and the Android back button both close the
 * popup with no further action.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    public class OutOfCashTheftPopupMediator : BasePopupMediator<OutOfCashTheftPopupData>
    {
        [Inject] public OutOfCashTheftPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            // The news item comes straight from PopupData and reaches the view before any click
            // handler is attached.
            View.InitializeView(PopupData.NewsItem);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Each handler is removed before being added, so a second call leaves one subscription
            // per event instead of two.
            View.OkButtonClicked -= ViewOnOkButtonClicked;
            View.OkButtonClicked += ViewOnOkButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.OkButtonClicked -= ViewOnOkButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
        }

        private bool AndroidInputManagerOnClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void ViewOnOkButtonClicked()
        {
            CloseView(View);
        }
    }
}
