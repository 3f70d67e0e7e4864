namespace PirateKings.Game.MyPirateAvatar.DataTypes
{
    /// <summary>
    /// Where the player's pirate avatar stands on the screen.
    /// </summary>
    public enum PirateAvatarLocationType
    {
        OutOfScreen
    }
}
