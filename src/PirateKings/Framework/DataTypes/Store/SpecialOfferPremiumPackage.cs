namespace PirateKings.Framework.DataTypes.Store
{
    /// <summary>
    /// The special offer bundle the server sends.
    /// </summary>
    public class SpecialOfferPremiumPackage
    {
    }
}
