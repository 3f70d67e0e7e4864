using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups
{
    /// <summary>
    /// Class representing spin cap powerups
    /// A spin cap powerup has a Cap for how many spins a user has
    /// </summary>
    public class SpinCapPowerup : TimedPowerup
    {
        /// <summary>
        /// Cap replaces the spin limit while the timed powerup runs; the value comes straight from
        /// server data.
        /// </summary>
        public SpinCapPowerup(SpinCapPowerupServerData data)
            : base(data)
        {
            Type = PowerupType.SpinCap;
            Cap = data.Cap;
        }

        /// <summary>
        /// Settable, so the cap can change after construction without a new server payload.
        /// </summary>
        public int Cap { get; set; }
    }
}
