/*
 * Steps a purchase progress event can report: start, store result, verification and consume.
 */
namespace MideRel.Billing.Misc
{
    public enum PurchaseProgressStateType
    {
        PurchaseStart,
        PurchaseSuccess,
        PurchaseCanceled,
        PurchaseError,
        VerificationSuccess,
        VerificationFailed,
        VerificationError,
        VerificationErrorToConsume,
        PurchaseConsumeSuccess,
        PurchaseConsumeError
    }
}
