/*
 * Shows the collections tutorial intro with the background and button images from its visual data,
 * then waits to be dismissed. The view's button and the Android back both go through ClosePopup.
 * Each press therefore closes the view and dispatches TutorialIntroPopupClosedSignal once.
 */
using PirateKings.Framework.DataTypes.Popups;
using PirateKings.Framework.Views.Popups;

namespace PirateKings.Framework.Mediators.Popups
{
    /// <summary>
    /// Closing the popup tells the collections tutorial, which waits for it, that the intro is over.
    /// </summary>
    public class CollectionsTutorialIntroPopupMediator : BasePopupMediator<CollectionsTutoriaIntroPopupVisualData>
    {
        [Inject] public CollectionsTutorialIntroPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public TutorialIntroPopupClosedSignal TutorialIntroPopupClosedSignal { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            View.InitializeView(PopupData.CollectionsTutorialIntroPopupBackground, PopupData.CollectionsTutorialIntroPopupButton);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Each handler is removed before it is added, so repeated enabling leaves one
            // subscription and one signal per press.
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
            ClosePopup();
            return true;
        }

        private void ViewOnButtonClicked()
        {
            ClosePopup();
        }

        private void ClosePopup()
        {
            // The signal is dispatched after CloseView, so the tutorial's continuation starts only
            // once the close has been requested.
            CloseView(View);
            TutorialIntroPopupClosedSignal.Dispatch();
        }
    }
}
