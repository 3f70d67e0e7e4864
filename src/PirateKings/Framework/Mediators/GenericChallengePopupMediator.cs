/*
 * Shows a challenge popup with the player's score and visuals, then counts down from the coroutine
 * service's once-a-second event until the popup closes. The remaining seconds live in the popup
 * data and are decremented there, so reopening with the same data resumes from the lowered value.
 * The close button and the Android back both close the popup through the base class's CloseView.
 */
using PirateKings.Assets.Scripts.Framework.Views.Challenges;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// While open, the popup counts the challenge's remaining time down each second, in the data.
    /// </summary>
    public class GenericChallengePopupMediator : BasePopupMediator<GenericChallengePopupData>
    {
        [Inject] public GenericChallengePopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public ICoroutineService CoroutineService { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            View.InitializeView(PopupData.PlayerScore, PopupData.VisualData);
            View.SetRemainingTime(PopupData.RemainingSeconds);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Removing each handler before adding it keeps exactly one subscription, even if
            // OnEnabled runs twice without an OnDisabled in between.
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            View.CloseButtonClicked += ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
            CoroutineService.EachSecond -= OnEachSecond;
            CoroutineService.EachSecond += OnEachSecond;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.CloseButtonClicked -= ViewOnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            CoroutineService.EachSecond -= OnEachSecond;
        }

        private void OnEachSecond()
        {
            // The count stops at zero instead of going negative, and the view is still refreshed
            // every second. For example, 2 becomes 1, then 0, then stays 0.
            if (PopupData.RemainingSeconds > 0)
            {
                PopupData.RemainingSeconds--;
            }

            View.SetRemainingTime(PopupData.RemainingSeconds);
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
