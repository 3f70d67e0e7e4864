using System;
using System.Collections.Generic;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Engines.Interfaces;
using MideRel.Billing.Misc;
using MideRel.Billing.Verification.Interfaces;

namespace MideRel.Billing.Interfaces
{
    /// <summary>
    /// The game's billing over one store engine: every paid transaction is verified before it is
    /// consumed.
    /// </summary>
    public interface IBillingManager
    {
        event Action<ProductListUpdatedEventArgs> ProductListUpdatedEvent;
        event Action<PurchaseProgressEventArgs> ProductProgressUpdatedEvent;

        IVerifier Verifier { get; set; }

        bool IsBillingInitialized { get; }

        void Initialize(Action<InitializationCompleteEventArgs> initCompleteCallback, IBillingEngine billingEngine);
        void UpdateProductList(List<string> productIds, List<string> additionalProductIds);
        void PurchaseProduct(PurchaseRequest purchaseRequest);
    }
}
