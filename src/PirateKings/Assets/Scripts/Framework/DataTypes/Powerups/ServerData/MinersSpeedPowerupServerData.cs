namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData
{
    /// <summary>
    /// The miners-speed powerup is not timed: the server says whether it is on and how much faster
    /// the miners dig while it is.
    /// </summary>
    public class MinersSpeedPowerupServerData : PowerupServerData
    {
        public bool IsActive { get; set; }
        public float Multiplier { get; set; }
    }
}
