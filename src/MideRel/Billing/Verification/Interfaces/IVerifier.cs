using System;
using System.Collections.Generic;
using MideRel.Billing.ProductObject;

namespace MideRel.Billing.Verification.Interfaces
{
    /// <summary>
    /// Checks store transactions; the callback gets one result for each transaction.
    /// </summary>
    public interface IVerifier
    {
        void Verify(TransactionProduct transactionProduct, Action<VerificationResult> verificationCallback);
        void VerifyMultiple(List<TransactionProduct> transactionProducts, Action<List<VerificationResult>> verificationCallback);
    }
}
