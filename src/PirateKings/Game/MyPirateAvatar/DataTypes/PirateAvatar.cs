namespace PirateKings.Game.MyPirateAvatar.DataTypes
{
    /// <summary>
    /// An avatar known to the game: one the player owns, or one seen on another player.
    /// </summary>
    public class PirateAvatar
    {
        public PirateAvatar(string id, string category, bool isPresentInPlayerInventory, int bundleVersion)
        {
            Id = id;
            Category = category;
            IsPresentInPlayerInventory = isPresentInPlayerInventory;
            BundleVersion = bundleVersion;
        }

        public string Id { get; private set; }
        public string Category { get; private set; }
        public bool IsPresentInPlayerInventory { get; private set; }
        public int BundleVersion { get; private set; }
    }
}
