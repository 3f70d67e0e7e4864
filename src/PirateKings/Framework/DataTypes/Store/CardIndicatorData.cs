namespace PirateKings.Framework.DataTypes.Store
{
    /// <summary>
    /// The specialty cards a promo popup or special offer bundle is about.
    /// </summary>
    public class CardIndicatorData
    {
    }
}
