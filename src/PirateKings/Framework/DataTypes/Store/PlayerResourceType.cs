namespace PirateKings.Framework.DataTypes.Store
{
    /// <summary>
    /// here can be more Player's Resource types later
    /// </summary>
    public enum PlayerResourceType
    {
        /// <summary>
        /// Shield is 2 here but 3 in the gift valuable enums.
        /// </summary>
        Cash = 0,
        Spins = 1,
        Shield = 2,
        SlotMachineCoin = 3,
        Star = 4
    }
}
