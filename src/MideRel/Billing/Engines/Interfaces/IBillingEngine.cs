/*
 * Contract every store backend meets. Initialize answers through its callback, UpdateProductsList
 * through ProductListUpdatedEvent, and PurchaseProduct through PurchaseProgressEvent. A paid
 * purchase is then closed with one consume call: ConsumeProductOnSuccess after the caller accepted
 * it, or ConsumeProductOnFailure after it was rejected.
 */
using System;
using System.Collections.Generic;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Misc;
using MideRel.Billing.PrePurchase.Data;
using MideRel.Billing.ProductObject;

namespace MideRel.Billing.Engines.Interfaces
{
    /// <summary>
    /// One store's billing: reports the product list and each purchase's progress through events.
    /// </summary>
    public interface IBillingEngine
    {
        event Action<ProductListUpdatedEventArgs> ProductListUpdatedEvent;
        event Action<PurchaseProgressEventArgs> PurchaseProgressEvent;

        void Initialize(Action<InitializationCompleteEventArgs> initCompleteCallback);
        void Uninitialize();
        void UpdateProductsList(List<string> productIds);
        void PurchaseProduct(PurchaseRequest purchaseRequest, AbstructPrePurchaseData prePurchaseData);
        void ConsumeProductOnSuccess(TransactionProduct transactionProduct);
        void ConsumeProductOnFailure(TransactionProduct transactionProduct);
        void RestorePurchasedProducts();
    }
}
