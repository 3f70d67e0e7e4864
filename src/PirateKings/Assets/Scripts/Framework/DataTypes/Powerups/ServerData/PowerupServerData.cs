namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ServerData
{
    /// <summary>
    /// The server's description of a powerup: the name and text the game shows for it, and the
    /// premium item that sells it.
    /// </summary>
    public class PowerupServerData
    {
        public string PowerupName { get; set; }
        public string Description { get; set; }
        public string PremiumItemId { get; set; }
    }
}
