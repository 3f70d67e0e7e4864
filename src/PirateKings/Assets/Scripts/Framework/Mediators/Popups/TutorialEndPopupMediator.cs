/*
 * Wires the view's single Claim button and the Android back button while the popup is enabled. The
 * popup takes no data.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Signals.Tutorial;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Claim dispatches the end-of-tutorial reward claim and closes the popup; the back button
    /// only closes it.
    /// </summary>
    public class TutorialEndPopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public TutorialEndPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public ClaimEndTutorialRewardSignal ClaimEndTutorialRewardSignal { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.ClaimButtonClicked += OnClaimButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.ClaimButtonClicked -= OnClaimButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnClaimButtonClicked()
        {
            // Dispatched before CloseView. The back-button path never dispatches it, so the reward
            // is claimed only from this button.
            ClaimEndTutorialRewardSignal.Dispatch();
            CloseView(View);
        }
    }
}
