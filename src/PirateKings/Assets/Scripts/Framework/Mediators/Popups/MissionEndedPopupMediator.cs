/*
 * Both OK and the Android back button go through the one ClosePopup helper, so the two exits
 * always do the same things in the same order. The close callback comes from the popup data
 * supplied by whoever opened it.
 */
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Closing the popup hands on to the requester's close callback (back to the main scene, or
    /// the end-of-mission flow).
    /// </summary>
    public class MissionEndedPopupMediator : BasePopupMediator<MissionTimerEndedPopupData>
    {
        [Inject] public MissionEndedPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Removing before adding keeps one subscription per event even if this runs twice
            // without an unsubscribe in between.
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

        /// <summary>
        /// Returns true in every case, after ClosePopup has run.
        /// </summary>
        private bool AndroidInputManagerOnClosePopup()
        {
            ClosePopup();
            return true;
        }

        private void ViewOnOkButtonClicked()
        {
            ClosePopup();
        }

        private void ClosePopup()
        {
            CloseView(View);
            // The callback runs only after CloseView has been called, on both the OK path and the
            // back-button path.
            PopupData.CloseCallback.SafeInvoke();
        }
    }
}
