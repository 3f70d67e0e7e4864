/*
 * Timed power-up server data with an added integer Cap.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData
{
    public class SpinCapPowerupServerData : TimedPowerupServerData
    {
        public int Cap { get; set; }
    }
}
