using PirateKings.Assets.Scripts.Framework.Views.NavButtons;
using PirateKings.Framework.DataTypes;
using PirateKings.Game.Events;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.PromotionalNavButton
{
    /// <summary>
    /// The button shows while the login holds a promotion (checked again on a show request); a
    /// click opens that promotion's popup as asked for by the nav button.
    /// </summary>
    public class PromotionalNavButtonMediator : Mediator
    {
        [Inject] public PromotionalNavButtonView View { get; set; }
        [Inject] public IPirateKingsGameplayEventBus GameplayEventBus { get; set; }

        public override void OnRegister()
        {
            View.ButtonClicked += OnButtonClicked;
            GameplayEventBus.PromotinalNavButtonShowRequest += UpdateButton;
            UpdateButton();
        }

        public override void OnRemove()
        {
            View.ButtonClicked -= OnButtonClicked;
            GameplayEventBus.PromotinalNavButtonShowRequest -= UpdateButton;
        }

        private void UpdateButton()
        {
            View.SetShown(LoginResponseContainer.LoginResponse.PromotionalData != null);
        }

        private void OnButtonClicked()
        {
            GUIManager.Instance.SendPromoDataReceivedSignal(LoginResponseContainer.LoginResponse.PromotionalData, PromoPopupTriggerType.NavButton);
        }
    }
}
