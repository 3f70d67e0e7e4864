using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.Popups
{
    /// <summary>
    /// Shows the promo popup with the signal's promotion; without one, nothing shows.
    /// </summary>
    public class ShowPromoPopupCommand : Command
    {
        [Inject] public PromoPopupData PromoPopupData { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }

        public override void Execute()
        {
            if (PromoPopupData == null)
            {
                return;
            }

            PopupManager.ShowPopup(PopupNamesType.Promo, PromoPopupData);
        }
    }
}
