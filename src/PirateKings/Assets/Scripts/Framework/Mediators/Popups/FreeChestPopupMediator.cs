/*
 * A plain message popup whose OK button and the Android back button both just close it.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Takes no popup data. Handlers are added in OnEnabled and removed in OnDisabled, so once
    /// disabled, the view's events and the back button hold no reference to this mediator.
    /// </summary>
    public class FreeChestPopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public FreeChestPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.OkButtonClicked += OnOkButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.OkButtonClicked -= OnOkButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnOkButtonClicked()
        {
            CloseView(View);
        }
    }
}
