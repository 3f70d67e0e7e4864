/*
 * Local verification handler that returns a VerificationSuccess result with an empty error for any
 * transaction, without reading its receipt or signature, so every purchase it sees passes.
 */
using MideRel.Billing.Misc;
using MideRel.Billing.ProductObject;
using MideRel.Billing.Verification.LocalVerification.VerificationHandlers.Interfaces;

namespace MideRel.Billing.Verification.LocalVerification.VerificationHandlers
{
    public class FakeLocalVerifierHandler : ILocalVerificationHandler
    {
        public VerificationResult Verify(TransactionProduct transactionProduct)
        {
            return new VerificationResult(transactionProduct, PurchaseProgressStateType.VerificationSuccess, string.Empty);
        }
    }
}
