/*
 * Keeps the button's visibility in step with the incentive manager and turns clicks into a
 * rewarded-video request.
 */
using PirateKings.Assets.Scripts.Framework.Views.NavButtons;
using PirateKings.Framework.Signals.IncentiveReward;
using PirateKings.Managers.Analytics;
using PirateKings.Managers.IncentiveManager;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.NavButtons
{
    /// <summary>
    /// Shows the nav button while videos are available and the main-screen cap is not reached; a
    /// click plays the main-screen video.
    /// </summary>
    public class NavFreeChestVideoButtonMediator : Mediator
    {
        [Inject] public NavFreeChestVideoButtonView View { get; set; }
        [Inject] public IIncentiveManager IncentiveManager { get; set; }
        [Inject] public PlayIncentiveVideoSignal PlayIncentiveVideoSignal { get; set; }

        public override void OnRegister()
        {
            View.ButtonClicked += OnButtonClicked;
            IncentiveManager.IsVideosAvailableChanged += OnIsVideosAvailableChanged;
            // Sets the starting state at once, since the availability event only reports later
            // changes.
            UpdateButton();
        }

        public override void OnRemove()
        {
            View.ButtonClicked -= OnButtonClicked;
            IncentiveManager.IsVideosAvailableChanged -= OnIsVideosAvailableChanged;
        }

        private void OnIsVideosAvailableChanged(bool isAvailable)
        {
            // The event's value is not used. Both flags are read again so the main-screen cap is
            // applied too.
            UpdateButton();
        }

        private void UpdateButton()
        {
            View.SetButtonActiveState(IncentiveManager.IsVideosAvailable && !IncentiveManager.ReachedMainscreenRVMaxCap);
        }

        private void OnButtonClicked()
        {
            // The shared signal's Trigger and Placement are set just before Dispatch, so the
            // request carries this button's wheel-screen trigger and main-screen placement.
            PlayIncentiveVideoSignal.Trigger = IncentiveTrigger.WheelScreen;
            PlayIncentiveVideoSignal.Placement = RewardedVideoPlacementType.Main_Screen;
            PlayIncentiveVideoSignal.Dispatch();
        }
    }
}
