/*
 * Timed power-up server data with an added integer SpinsToAdd.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData
{
    public class SpinsRegenerationPowerupServerData : TimedPowerupServerData
    {
        public int SpinsToAdd { get; set; }
    }
}
