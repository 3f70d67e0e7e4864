/*
 * Verifier that approves every transaction without checking anything. Each product gets a
 * VerificationSuccess result with an empty error, and the result is delivered through the callback
 * before the call returns.
 */
using System;
using MideRel.Billing.Misc;
using MideRel.Billing.ProductObject;
using MideRel.Billing.Verification.Interfaces;
using MideRel.Extensions;

namespace MideRel.Billing.Verification
{
    public class EditorVerifier : IVerifier
    {
        public void Verify(TransactionProduct transactionProduct, Action<VerificationResult> verificationCallback)
        {
            VerificationResult result = new VerificationResult(transactionProduct, PurchaseProgressStateType.VerificationSuccess, string.Empty);
            verificationCallback.SafeInvoke(result);
        }

        public void VerifyMultiple(System.Collections.Generic.List<TransactionProduct> transactionProducts, Action<System.Collections.Generic.List<VerificationResult>> verificationCallback)
        {
            System.Collections.Generic.List<VerificationResult> results = new System.Collections.Generic.List<VerificationResult>();

            // When IsNullOrEmpty reports true, no results are built, but the callback still runs
            // with an empty list. Otherwise, results follow input order, one per product.
            if (!transactionProducts.IsNullOrEmpty())
	            foreach (TransactionProduct transactionProduct in transactionProducts)
	            {
		            VerificationResult result = new VerificationResult(transactionProduct, PurchaseProgressStateType.VerificationSuccess, string.Empty);
		            results.Add(result);
	            }
            
            verificationCallback.SafeInvoke(results);
        }
    }
}
