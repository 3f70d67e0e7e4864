/*
 * Keeps a wheel bet segment's icon and amount in step with the economy its view holds. It draws
 * once at registration if an economy is already set, then again on every change until the mediator
 * is removed.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Draws the segment's pay-out: the icon of its economy type and its amount.
    /// </summary>
    public class WheelBetSegmentMediator : Mediator
    {
        [Inject] public WheelBetSegmentView View { get; set; }
        [Inject] public WheelSegmentEconomyIcons EconomyIcons { get; set; }

        public override void OnRegister()
        {
            View.EconomyChanged += OnEconomyChanged;
            if (View.Economy != null)
            {
                OnEconomyChanged(View.Economy);
            }
        }

        public override void OnRemove()
        {
            View.EconomyChanged -= OnEconomyChanged;
        }

        private void OnEconomyChanged(WheelSegmentEconomy economy)
        {
            View.SetIcon(EconomyIcons.GetIcon(economy.EconomyType));
            // N0 groups thousands and drops decimals, so a Parameter1 of 12500 shows as 12,500
            // under an English culture.
            View.SetAmountText(economy.Parameter1.ToString("N0"));
        }
    }
}
