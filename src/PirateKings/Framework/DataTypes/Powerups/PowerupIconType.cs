namespace PirateKings.Framework.DataTypes.Powerups
{
    /// <summary>
    /// a better name would be "StatePowerUpType"
    /// this type is used for all the client's power ups,
    /// including the ones with percentages
    /// </summary>
    public enum PowerupIconType
    {
        /// <summary>
        /// None is 0 and the default; the other members follow declaration order.
        /// </summary>
        None,
        CashMultiplier,
        MinersSpeed,
        SpinCap,
        SpinRegeneration,
        DoubleHit
    }
}
