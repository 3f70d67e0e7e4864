using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups
{
    /// <summary>
    /// Class representing Spin regeneration powerup
    /// A Spin regeneration powerup has a number of spins to add to the player
    /// </summary>
    public class SpinRegenerationPowerup : TimedPowerup
    {
        /// <summary>
        /// Spins to add are fixed at construction from server data; the private setter keeps them
        /// read-only afterwards.
        /// </summary>
        public SpinRegenerationPowerup(SpinsRegenerationPowerupServerData data)
            : base(data)
        {
            Type = PowerupType.SpinRegeneration;
            SpinsToAdd = data.SpinsToAdd;
        }

        public int SpinsToAdd { get; private set; }
    }
}
