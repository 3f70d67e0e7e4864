/*
 * Runs a powerup purchase through the shop. The event bus is told first, the powerup's premium
 * item id is mapped to the store's external id, and that product is bought, with End settling the
 * outcome. A Success result counts as paid, while any other result or a rejected promise counts as
 * unpaid. Only a paid purchase plays the bottle effect and refreshes the powerup data, but every
 * outcome reports the end and releases the retained command.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.Powerups;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Framework.Services.Billing;
using PirateKings.Game.Events;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Powerups
{
    /// <summary>
    /// Buys a powerup through the shop, as the premium item the server names for it. A paid
    /// purchase flies the powerup's bottle to the wheel and reads the player's powerups again,
    /// which starts the bought one.
    /// </summary>
    public class BuyPowerupCommand : Command
    {
        [Inject] public BuyPowerupButtonClickSignalData Data { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }
        [Inject] public PowerupDataManager DataManager { get; set; }
        [Inject] public IPowerupsEventBus PowerupsEventBus { get; set; }
        [Inject] public PowerupFxManager PowerupFxManager { get; set; }

        public override void Execute()
        {
            // Held until End runs from the purchase promise.
            Retain();
            PowerupsEventBus.ReportPurchaseStarted(Data.PowerupType);

            PowerupBase powerup = DataManager.Get(Data.PowerupType);
            // A type with no powerup entry gives a null internal id, which is still passed to the
            // shop lookup and the request.
            string internalId = powerup == null ? null : powerup.PremiumItemId;
            var request = new BuyProductRequest(Shop.GetExternalIdByInternalId(internalId), internalId, Data.PurchaseTriggerType, Data.PowerupType.ToString());

            Shop.BuyProduct(request)
                .Then(result => End(result == BuyProductResultType.Success))
                .Catch(exception => End(false));
        }

        private void End(bool isPaid)
        {
            if (isPaid)
            {
                PowerupFxManager.PlayStorePowerupPurchasedFx(Data.PowerupIcon, Data.PowerupType, null, null);
                DataManager.Refresh();
            }

            PowerupsEventBus.ReportPurchaseEnded(Data.PowerupType, isPaid);
            Release();
        }
    }
}
