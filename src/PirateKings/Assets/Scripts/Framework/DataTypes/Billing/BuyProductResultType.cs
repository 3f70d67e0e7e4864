/*
 * The three outcomes of a product purchase: success, failure or cancellation.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.Billing
{
    public enum BuyProductResultType
    {
        Success,
        Failure,
        Canceled
    }
}
