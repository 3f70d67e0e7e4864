namespace PirateKings.Framework.DataTypes.Store
{
    /// <summary>
    /// One resource and amount that a bundle gives.
    /// </summary>
    public class BundleItem
    {
        public PlayerResourceType Valuable { get; set; }
        public long Amount { get; set; }
    }
}
