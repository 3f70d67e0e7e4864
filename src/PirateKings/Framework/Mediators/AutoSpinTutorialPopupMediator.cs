/*
 * Mediates the auto-spin tutorial popup. When enabled, it fills the view from the popup data and
 * listens to the view's close button and to the Android back press; when disabled, it stops
 * listening. Either way of closing runs Close, which closes the view before running the data's
 * close callback.
 */
using MideRel.Extensions;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Closing the auto-spin tutorial, by its button or the back button, runs the data's close
    /// callback.
    /// </summary>
    public class AutoSpinTutorialPopupMediator : BasePopupMediator<AutoSpinTutorialPopupData>
    {
        [Inject] public AutoSpinTutorialPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            // Lock state, unlock message and ignition time all come from the popup data.
            View.InitializeView(PopupData.IsLocked, PopupData.UnlockMessage, PopupData.IgnitionTime);
            View.CloseButtonClicked += Close;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.CloseButtonClicked -= Close;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        private bool OnAndroidClosePopup()
        {
            Close();
            // Returns true after closing, each time it is called.
            return true;
        }

        private void Close()
        {
            // The view is closed before the callback, so the callback runs with the popup already
            // closed.
            CloseView(View);
            PopupData.CloseCallback.SafeInvoke();
        }
    }
}
