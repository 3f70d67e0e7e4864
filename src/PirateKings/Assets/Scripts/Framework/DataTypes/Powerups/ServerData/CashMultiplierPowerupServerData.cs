/*
 * Timed power-up server data with an added integer Multiplier.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData
{
    public class CashMultiplierPowerupServerData : TimedPowerupServerData
    {
        public int Multiplier { get; set; }
    }
}
