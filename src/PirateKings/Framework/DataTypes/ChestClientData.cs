namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// The wooden chest's pictures for the player's language, as the server gives them.
    /// </summary>
    public class ChestClientData
    {
        public string MenuBackgroundImage;
    }
}
