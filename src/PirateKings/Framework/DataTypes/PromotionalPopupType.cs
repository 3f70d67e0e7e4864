namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// The promo popup's type identifier, copied onto the popup data and its click data.
    /// </summary>
    public enum PromotionalPopupType
    {
    }
}
