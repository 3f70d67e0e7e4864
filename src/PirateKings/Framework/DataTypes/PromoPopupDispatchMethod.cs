/*
 * How a promo popup was dispatched: Closed is zero, CallToAction is one.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum PromoPopupDispatchMethod
    {
        Closed = 0,
        CallToAction = 1
    }
}
