using System;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Assets.Scripts.Managers;

namespace Assets.Scripts.Web_Service
{
    /// <summary>
    /// The cash the miners of the player's completed islands dig. Its rate changes with the
    /// miners-speed powerup; whoever shows the rate redraws it on CashRateUpdated.
    /// </summary>
    public static class CompletedIslandsDataManager
    {
        private static long _islandsCashRate;
        private static long _minedCash;
        private static DateTime _minedAt;

        public static event Action CashRateUpdated;

        /// <summary>
        /// The cash an hour, with the running miners' multiplier.
        /// </summary>
        public static long CashRate { get; private set; }

        public static long CashCapacity { get; private set; }

        /// <summary>
        /// The cash the server last told, and what the rate has dug since, up to the capacity.
        /// </summary>
        public static long MinedCash
        {
            get { return Math.Min(CashCapacity, _minedCash + (long)(CashRate * (DateTime.UtcNow - _minedAt).TotalHours)); }
        }

        public static void SetData(PlayerState playerState)
        {
            _islandsCashRate = playerState.CashRate;
            CashCapacity = playerState.CashCapacity;
            _minedCash = playerState.MinedCash;
            _minedAt = DateTime.UtcNow;
            CashRate = (long)(_islandsCashRate * MinersMultiplier);
        }

        public static void UpdateCashRate()
        {
            _minedCash = MinedCash;
            _minedAt = DateTime.UtcNow;
            CashRate = (long)(_islandsCashRate * MinersMultiplier);
            CashRateUpdated.SafeInvoke();
        }

        private static double MinersMultiplier
        {
            get
            {
                PowerupDataManager powerups = JellyServiceLocator.PowerupDataManager;
                MinersSpeedPowerup miners = powerups == null ? null : powerups.Get(PowerupType.MinersSpeed) as MinersSpeedPowerup;
                return miners != null && miners.IsActive ? miners.Multiplier : 1d;
            }
        }
    }
}
