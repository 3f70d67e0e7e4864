namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData
{
    /// <summary>
    /// The double hit waits, active, for the next attack; once used, its remaining seconds count
    /// the wait before another video can earn it.
    /// </summary>
    public class DoubleHitPowerupServerData : TimedPowerupServerData
    {
        public bool IsActive { get; set; }
    }
}
