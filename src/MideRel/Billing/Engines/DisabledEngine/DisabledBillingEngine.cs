/*
 * Stands in as a billing engine that does no store work: it logs a warning when built, reports
 * initialization as successful at once, answers every product-list request with an empty list, and
 * ignores purchase, consume and restore calls. Subscribers to PurchaseProgressEvent are never
 * notified by it.
 */
using System;
using System.Collections.Generic;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Engines.Interfaces;
using MideRel.Billing.Misc;
using MideRel.Billing.PrePurchase.Data;
using MideRel.Billing.ProductObject;
using MideRel.Extensions;
using UnityEngine;

namespace MideRel.Billing.Engines.DisabledEngine
{
	public class DisabledBillingEngine : IBillingEngine
	{
		public event Action<ProductListUpdatedEventArgs> ProductListUpdatedEvent;
		public event Action<PurchaseProgressEventArgs> PurchaseProgressEvent;

		public DisabledBillingEngine()
		{
			Debug.LogWarning("BillingEngine service is disabled");
		}

		public void Initialize(Action<InitializationCompleteEventArgs> initCompleteCallback)
		{
			// Calls back synchronously, inside Initialize, with success and an empty error string;
			// a null callback would throw here.
			initCompleteCallback.Invoke(new InitializationCompleteEventArgs(true, string.Empty));
		}

		public void Uninitialize()
		{
		}

		public void UpdateProductsList(List<string> productIds)
		{
			// The requested ids are ignored; the event always carries a new, empty, non-null
			// details list.
			List<StoreProductDetails> productsDetails = new List<StoreProductDetails>();
			ProductListUpdatedEvent.SafeInvoke(new ProductListUpdatedEventArgs(true, null, productsDetails, string.Empty));
		}

		public void PurchaseProduct(PurchaseRequest purchaseRequest, AbstructPrePurchaseData prePurchaseData)
		{
		}

		public void ConsumeProductOnSuccess(TransactionProduct transactionProduct)
		{
		}

		public void ConsumeProductOnFailure(TransactionProduct transactionProduct)
		{
		}

		public void RestorePurchasedProducts()
		{
		}
	}
}
