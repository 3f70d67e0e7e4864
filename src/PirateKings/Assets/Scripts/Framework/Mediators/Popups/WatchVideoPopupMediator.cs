/*
 * Wires the view's Watch and Close buttons and the Android back button while the popup is enabled.
 * The only outside call is PlayVideo on the injected incentive manager.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Managers.IncentiveManager;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Watch plays a rewarded video and closes the popup; Close or the back button only closes it.
    /// </summary>
    public class WatchVideoPopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public WatchVideoPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IIncentiveManager IncentiveManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.WatchButtonClicked += OnWatchButtonClicked;
            View.CloseButtonClicked += OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.WatchButtonClicked -= OnWatchButtonClicked;
            View.CloseButtonClicked -= OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        private bool OnAndroidClosePopup()
        {
            // Returns true in every case, after CloseView, like the other exits.
            CloseView(View);
            return true;
        }

        private void OnWatchButtonClicked()
        {
            // PlayVideo is started before CloseView. Nothing here waits for or reacts to the
            // video's result.
            IncentiveManager.PlayVideo();
            CloseView(View);
        }

        private void OnCloseButtonClicked()
        {
            CloseView(View);
        }
    }
}
