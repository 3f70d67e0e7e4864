/*
 * Shows the winners wheel time-up popup with the background and button images from its visual
 * data. The button and the Android back both only close it through CloseView.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Framework.Views.Popups;

namespace PirateKings.Framework.Mediators.Popups
{
    /// <summary>
    /// Behaves like WinnersWheelInfoPopupMediator with the same data type; only the view it drives
    /// differs.
    /// </summary>
    public class WinnersWheelTimeUpPopupMediator : BasePopupMediator<WinnersWheelPopupVisualData>
    {
        [Inject] public WinnersWheelTimeUpPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            View.InitializeView(PopupData.PopupBackgroundImage, PopupData.PopupButtonImage);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            // Handlers are removed on disable and added again on enable, so a disabled popup does
            // not react to its button or to the back press.
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            View.ButtonClicked -= ViewOnButtonClicked;
            View.ButtonClicked += ViewOnButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.ButtonClicked -= ViewOnButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
        }

        private bool AndroidInputManagerOnClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void ViewOnButtonClicked()
        {
            CloseView(View);
        }
    }
}
