/*
 * Converts one chest's server reward data into client-side reward objects and classifies the chest
 * as one reward type. The constructor fills a property only when the matching server field is
 * non-null, so unused properties stay null. GetRewardType then reads those null checks to choose a
 * single type, giving the valuable gift priority over powerups.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.AfterPurchase3Chests
{
    public class MiniGameAfterPurchaseChestReward
    {
        /// <summary>
        /// Nothing here makes the three fields mutually exclusive, so more than one property can
        /// end up set.
        /// </summary>
        public MiniGameAfterPurchaseChestReward(MiniGameAfterPurchaseChestRewardServerData serverData)
        {
            if (serverData.Valuable != null)
            {
                Valuable = new MgapValuableGift(serverData.Valuable);
            }

            if (serverData.RegenerationPowerup != null)
            {
                SpinRegenerationPowerup =
                    new SpinRegenerationPowerup(serverData.RegenerationPowerup);
            }

            if (serverData.EnlargeCapPowerup != null)
            {
                SpinCapPowerup = new SpinCapPowerup(serverData.EnlargeCapPowerup);
            }
        }

        public MgapValuableGift Valuable { get; set; }

        public SpinRegenerationPowerup SpinRegenerationPowerup { get; set; }

        public SpinCapPowerup SpinCapPowerup { get; set; }

        /// <summary>
        /// If Valuable is set, the powerups are never checked: a Cash valuable plus a cap powerup
        /// returns Cash, and a valuable of any other type returns None even when a powerup exists.
        /// With no valuable, regeneration wins over cap.
        /// </summary>
        public MiniGameAfterPurchaseRewardType GetRewardType()
        {
            if (Valuable != null)
            {
                if (Valuable.Type == MgapValuableType.Cash)
                {
                    return MiniGameAfterPurchaseRewardType.Cash;
                }

                if (Valuable.Type == MgapValuableType.Spins)
                {
                    return MiniGameAfterPurchaseRewardType.Spins;
                }
            }
            else
            {
                if (SpinRegenerationPowerup != null)
                {
                    return MiniGameAfterPurchaseRewardType.PowerUpSpinRegeneration;
                }

                if (SpinCapPowerup != null)
                {
                    return MiniGameAfterPurchaseRewardType.PowerUpSpinCap;
                }
            }

            return MiniGameAfterPurchaseRewardType.None;
        }
    }
}
