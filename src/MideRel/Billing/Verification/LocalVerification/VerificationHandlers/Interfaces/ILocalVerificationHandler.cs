/*
 * Checks a single store transaction and returns a VerificationResult for it.
 */
using MideRel.Billing.ProductObject;

namespace MideRel.Billing.Verification.LocalVerification.VerificationHandlers.Interfaces
{
    public interface ILocalVerificationHandler
    {
        VerificationResult Verify(TransactionProduct transactionProduct);
    }
}
