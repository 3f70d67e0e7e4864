/*
 * Promo popup variants A and B, implicitly zero and one.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum PromoPopupSerialNumberType
    {
        PopupA,
        PopupB,
    }
}
