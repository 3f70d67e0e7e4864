namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData
{
    /// <summary>
    /// A powerup that runs for a limited time: its full duration and the seconds it has left.
    /// </summary>
    public class TimedPowerupServerData : PowerupServerData
    {
        public int DurationInSeconds { get; set; }
        public int RemainingSeconds { get; set; }
    }
}
