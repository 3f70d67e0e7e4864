using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups
{
    /// <summary>
    /// Doubles the next attack. While it is not active, RemainingSeconds is the wait before it can
    /// be earned again.
    /// </summary>
    public class DoubleHitPowerup : TimedPowerup
    {
        public DoubleHitPowerup(DoubleHitPowerupServerData data)
            : base(data)
        {
            Type = PowerupType.DoubleHit;
            IsActive = data.IsActive;
        }

        public event Action Deactivated;

        public void Deactivate()
        {
            IsActive = false;
            Deactivated.SafeInvoke();
        }
    }
}
