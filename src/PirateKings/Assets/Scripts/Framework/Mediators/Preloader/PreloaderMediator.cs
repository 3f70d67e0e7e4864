using PirateKings.Assets.Scripts.Framework.Signals.Preloader;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Assets.Scripts.Managers;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Preloader
{
    /// <summary>
    /// Shows the consent popup when asked and sends the player's answer with the popup's input
    /// locked. A sent answer closes the popup; a failed send shows the error and lets the player
    /// answer again.
    /// </summary>
    public class PreloaderMediator : Mediator
    {
        [Inject] public PreloaderView View { get; set; }
        [Inject] public PreloginManager PreloginManager { get; set; }
        [Inject] public ShowGdprCompliancePopupSignal ShowGdprCompliancePopupSignal { get; set; }
        [Inject] public GdprCompliancePopupClosedSignal GdprCompliancePopupClosedSignal { get; set; }

        public override void OnRegister()
        {
            ShowGdprCompliancePopupSignal.AddListener(View.DisplayGdprCompliancePopup);
            View.GdprpopupCloseRequested += OnGdprPopupCloseRequested;
        }

        public override void OnRemove()
        {
            ShowGdprCompliancePopupSignal.RemoveListener(View.DisplayGdprCompliancePopup);
            View.GdprpopupCloseRequested -= OnGdprPopupCloseRequested;
        }

        private void OnGdprPopupCloseRequested(bool agreed, string complianceVersion)
        {
            View.SetGdprPopupInputEnabled(false);
            PreloginManager.SendGdprCompliance(agreed, complianceVersion).Done(
                () =>
                {
                    View.CloseGdprPopup();
                    GdprCompliancePopupClosedSignal.Dispatch(agreed, complianceVersion);
                },
                exception => View.ShowSendingGdprComplianceErrorMessage());
        }
    }
}
