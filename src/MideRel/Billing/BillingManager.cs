/*
 * Sits between the game and a billing engine. Initialize attaches to the engine's product-list and
 * purchase events, and the handlers raise them again. Each successful purchase and each product
 * already owned then goes through Verify. The verifier's result is raised as a progress event and
 * decides whether the engine consumes the product as a success, as a failure, or not at all. Calls
 * made before the engine reports a successful start get a failure event and never reach the
 * engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Engines.Interfaces;
using MideRel.Billing.Interfaces;
using MideRel.Billing.Misc;
using MideRel.Billing.PrePurchase.Data;
using MideRel.Billing.ProductObject;
using MideRel.Billing.Verification;
using MideRel.Billing.Verification.Interfaces;
using MideRel.Extensions;
using UnityEngine;

namespace MideRel.Billing
{
    /// <summary>
    /// Passes the engine's events on and verifies every paid transaction, including those still
    /// owned from an earlier session. Only a verified transaction is consumed; without a verifier
    /// each one ends in VerificationError and stays pending in the store.
    /// </summary>
    public class BillingManager : IBillingManager
    {
        private IBillingEngine _engine;

        public event Action<ProductListUpdatedEventArgs> ProductListUpdatedEvent;
        public event Action<PurchaseProgressEventArgs> ProductProgressUpdatedEvent;

        public IVerifier Verifier { get; set; }

        public bool IsBillingInitialized { get; private set; }

        public void Initialize(Action<InitializationCompleteEventArgs> initCompleteCallback, IBillingEngine billingEngine)
        {
            // Detaches and shuts down the previous engine so its late events no longer reach these
            // handlers.
            if (_engine != null)
            {
                _engine.ProductListUpdatedEvent -= OnProductListUpdated;
                _engine.PurchaseProgressEvent -= OnPurchaseProgress;
                _engine.Uninitialize();
            }

            _engine = billingEngine;
            _engine.ProductListUpdatedEvent += OnProductListUpdated;
            _engine.PurchaseProgressEvent += OnPurchaseProgress;
            _engine.Initialize(args =>
            {
                // Set only when the engine's start callback runs; until then, including after a
                // re-initialization, the previous value stays.
                IsBillingInitialized = args.IsInitializedSuccessfully;
                initCompleteCallback.SafeInvoke(args);
            });
        }

        public void UpdateProductList(List<string> productIds, List<string> additionalProductIds)
        {
            if (!IsBillingInitialized)
            {
                ProductListUpdatedEvent.SafeInvoke(new ProductListUpdatedEventArgs(false, null, null, "Billing is not initialized"));
                return;
            }

            // additionalProductIds may be null, but productIds may not, since Concat throws on a
            // null source. Duplicates are passed on as they are.
            _engine.UpdateProductsList(productIds.Concat(additionalProductIds ?? new List<string>()).ToList());
        }

        public void PurchaseProduct(PurchaseRequest purchaseRequest)
        {
            if (!IsBillingInitialized)
            {
                // Listeners still get a product with the requested id and the extra data, with its
                // other string fields empty.
                var product = new TransactionProduct(purchaseRequest.ProductId, string.Empty, string.Empty, string.Empty, purchaseRequest.ExtraData);
                RaiseProgress(new PurchaseProgressEventArgs(PurchaseProgressStateType.PurchaseError, product, "Billing is not initialized"));
                return;
            }

            _engine.PurchaseProduct(purchaseRequest, EmptyPrePurchaseData.EmptyData);
        }

        private void OnProductListUpdated(ProductListUpdatedEventArgs args)
        {
            ProductListUpdatedEvent.SafeInvoke(args);
            if (args != null && !args.UserOwnedProducts.IsNullOrEmpty())
            {
                // ToList takes a snapshot of the owned products before any verification starts.
                foreach (TransactionProduct owned in args.UserOwnedProducts.ToList())
                {
                    Verify(owned);
                }
            }
        }

        private void OnPurchaseProgress(PurchaseProgressEventArgs args)
        {
            // Progress is raised before verification, so listeners see PurchaseSuccess ahead of
            // any verification state.
            RaiseProgress(args);
            if (args.ProgressState == PurchaseProgressStateType.PurchaseSuccess)
            {
                Verify(args.TransactionProduct);
            }
        }

        private void Verify(TransactionProduct transactionProduct)
        {
            if (Verifier == null)
            {
                // VerificationError is not in the consume switch, so the product is not consumed
                // and is verified again the next time a product list reports it owned.
                OnVerified(new VerificationResult(transactionProduct, PurchaseProgressStateType.VerificationError, "No purchase verifier is set"));
                return;
            }

            Verifier.Verify(transactionProduct, OnVerified);
        }

        private void OnVerified(VerificationResult result)
        {
            Debug.Log("<BILLING> Verification of " + result.VerifiedProduct.ProductId + ": " + result.VerificationState + " " + result.Error);
            RaiseProgress(new PurchaseProgressEventArgs(result.VerificationState, result.VerifiedProduct, result.Error));
            // VerificationSuccess consumes the product as a success, and VerificationFailed and
            // VerificationErrorToConsume consume it as a failure. Any other state, such as
            // VerificationError, leaves the product unconsumed.
            switch (result.VerificationState)
            {
                case PurchaseProgressStateType.VerificationSuccess:
                    _engine.ConsumeProductOnSuccess(result.VerifiedProduct);
                    break;
                case PurchaseProgressStateType.VerificationFailed:
                case PurchaseProgressStateType.VerificationErrorToConsume:
                    _engine.ConsumeProductOnFailure(result.VerifiedProduct);
                    break;
            }
        }

        private void RaiseProgress(PurchaseProgressEventArgs args)
        {
            ProductProgressUpdatedEvent.SafeInvoke(args);
        }
    }
}
