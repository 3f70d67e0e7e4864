/*
 * Pairs a billing transaction product with a callback that takes a verification result; the
 * constructor fixes both values.
 */
using System;
using MideRel.Billing;
using MideRel.Billing.Verification;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Billing
{
    public class VerifyProductRequest
    {
        public VerifyProductRequest(MideRel.Billing.ProductObject.TransactionProduct transactionProduct, Action<VerificationResult> callback)
        {
            Product = transactionProduct;
            Callback = callback;
        }

        public MideRel.Billing.ProductObject.TransactionProduct Product { get; private set; }
        /// <summary>
        /// The getter is private too, so only this class can read the callback.
        /// </summary>
        private Action<VerificationResult> Callback { get; set; }
    }
}
