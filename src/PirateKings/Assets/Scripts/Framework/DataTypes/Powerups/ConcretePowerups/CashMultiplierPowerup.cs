/*
 * Timed powerup that copies its integer cash multiplier from the server data and tags itself with
 * the cash multiplier powerup type.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups
{
    public class CashMultiplierPowerup : TimedPowerup
    {
        public CashMultiplierPowerup(CashMultiplierPowerupServerData data)
            : base(data)
        {
            Multiplier = data.Multiplier;
            Type = PowerupType.CashMultiplier;
        }

        public int Multiplier { get; set; }
    }
}
