/*
 * Bridges Unity IAP to IBillingEngine. Game calls start store work, and the store answers through
 * the IStoreListener callbacks, which become this engine's events. UpdateProductsList
 * re-initializes the store with the product ids, and OnInitialized then publishes the purchasable
 * products together with any purchases delivered during that run. Each purchase is reported but
 * left pending in the store until a consume call confirms it. Request extra data is kept by
 * product id so that the store's later callbacks can carry it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Engines.Interfaces;
using MideRel.Billing.Misc;
using MideRel.Billing.PrePurchase.Data;
using MideRel.Billing.ProductObject;
using MideRel.Extensions;
using UnityEngine;
using UnityEngine.Purchasing;

namespace MideRel.Billing.Engines.UnityIAP
{
    /// <summary>
    /// Billing over Unity IAP. A paid purchase stays pending in the store until it is consumed,
    /// so nothing is granted before the caller has verified it.
    /// </summary>
    public abstract class UnityIAPBillingEngine : IBillingEngine, IStoreListener
    {
        /// <summary>
        /// Holds the extra data of the latest request for each product id. A repeat request for the
        /// same id overwrites it, and only a confirming consume removes it.
        /// </summary>
        private readonly Dictionary<string, string> _extraInfoByProductId = new Dictionary<string, string>();
        /// <summary>
        /// Purchases delivered during an UpdateProductsList run. The list is cleared when the next
        /// update starts and is sent with the product list.
        /// </summary>
        private readonly List<TransactionProduct> _pendingOnInit = new List<TransactionProduct>();
        /// <summary>
        /// Nulled before it runs, so it fires once, from whichever init callback comes first.
        /// </summary>
        private Action<InitializationCompleteEventArgs> _initCompleteCallback;
        private IStoreController _controller;
        /// <summary>
        /// True from UpdateProductsList until the store answers. While it is set, ProcessPurchase
        /// holds purchases back and the init callbacks raise ProductListUpdatedEvent.
        /// </summary>
        private bool _isUpdatingProducts;

        public event Action<ProductListUpdatedEventArgs> ProductListUpdatedEvent;
        public event Action<PurchaseProgressEventArgs> PurchaseProgressEvent;

        public void Initialize(Action<InitializationCompleteEventArgs> initCompleteCallback)
        {
            _initCompleteCallback = initCompleteCallback;
            UnityPurchasing.Initialize(this, ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()));
        }

        public void Uninitialize()
        {
            // Only drops the controller. Purchases then fail with PurchaseError, and consumes find
            // nothing pending.
            _controller = null;
        }

        public void UpdateProductsList(List<string> productIds)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // Distinct adds each id once: [a, b, a] adds a and b.
            foreach (string productId in productIds.Distinct())
            {
                builder.AddProduct(productId, ProductType.Consumable);
            }

            // The flag is set and old held purchases are cleared before Initialize, so purchases
            // from this run are collected fresh.
            _isUpdatingProducts = true;
            _pendingOnInit.Clear();
            UnityPurchasing.Initialize(this, builder);
        }

        public void PurchaseProduct(PurchaseRequest purchaseRequest, AbstructPrePurchaseData prePurchaseData)
        {
            // The store fields stay empty because the store has not seen this request yet.
            var started = new TransactionProduct(purchaseRequest.ProductId, string.Empty, string.Empty, string.Empty, purchaseRequest.ExtraData);
            if (_controller == null)
            {
                RaiseProgress(PurchaseProgressStateType.PurchaseError, started, "Billing is not initialized");
                return;
            }

            // Stored first so that the store's later callbacks for this id carry the extra data.
            _extraInfoByProductId[purchaseRequest.ProductId] = purchaseRequest.ExtraData;
            RaiseProgress(PurchaseProgressStateType.PurchaseStart, started);
            _controller.InitiatePurchase(purchaseRequest.ProductId);
        }

        public void ConsumeProductOnSuccess(TransactionProduct transactionProduct)
        {
            if (ConfirmPending(transactionProduct))
            {
                RaiseProgress(PurchaseProgressStateType.PurchaseConsumeSuccess, transactionProduct);
                return;
            }

            RaiseProgress(PurchaseProgressStateType.PurchaseConsumeError, transactionProduct, "No pending purchase to consume");
        }

        public void ConsumeProductOnFailure(TransactionProduct transactionProduct)
        {
            // Confirms the purchase so the store stops holding it, and raises no event either way.
            ConfirmPending(transactionProduct);
        }

        public void RestorePurchasedProducts()
        {
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            if (_initCompleteCallback != null)
            {
                Action<InitializationCompleteEventArgs> callback = _initCompleteCallback;
                _initCompleteCallback = null;
                callback(new InitializationCompleteEventArgs(true));
            }

            // A plain Initialize stops here; only an update run publishes products.
            if (!_isUpdatingProducts)
            {
                return;
            }

            _isUpdatingProducts = false;
            List<StoreProductDetails> details = controller.products.all.Where(p => p.availableToPurchase).Select(ToDetails).ToList();
            // The held purchases are copied, so later changes to the field do not reach listeners.
            ProductListUpdatedEvent.SafeInvoke(new ProductListUpdatedEventArgs(true, new List<TransactionProduct>(_pendingOnInit), details));
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("Unity IAP initialization failed: " + error);
            if (_initCompleteCallback != null)
            {
                Action<InitializationCompleteEventArgs> callback = _initCompleteCallback;
                _initCompleteCallback = null;
                callback(new InitializationCompleteEventArgs(false, error.ToString()));
            }

            if (_isUpdatingProducts)
            {
                _isUpdatingProducts = false;
                ProductListUpdatedEvent.SafeInvoke(new ProductListUpdatedEventArgs(false, null, null, error.ToString()));
            }
        }

        /// <summary>
        /// Pending keeps the purchase in the store, which may deliver it again, until a consume
        /// call confirms it.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            TransactionProduct transactionProduct = ToTransaction(e.purchasedProduct);
            if (_isUpdatingProducts)
            {
                _pendingOnInit.Add(transactionProduct);
            }
            else
            {
                RaiseProgress(PurchaseProgressStateType.PurchaseSuccess, transactionProduct);
            }

            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            // Only a user cancel counts as PurchaseCanceled. The reason text becomes the message
            // in both cases.
            PurchaseProgressStateType state = reason == PurchaseFailureReason.UserCancelled
                ? PurchaseProgressStateType.PurchaseCanceled
                : PurchaseProgressStateType.PurchaseError;
            RaiseProgress(state, ToTransaction(product), reason.ToString());
        }

        /// <summary>
        /// Returns false when the engine is not initialized, when the store does not know the id,
        /// or when the product has no receipt and so nothing is pending.
        /// </summary>
        private bool ConfirmPending(TransactionProduct transactionProduct)
        {
            Product product = _controller == null ? null : _controller.products.WithID(transactionProduct.ProductId);
            if (product == null || !product.hasReceipt)
            {
                return false;
            }

            _controller.ConfirmPendingPurchase(product);
            _extraInfoByProductId.Remove(transactionProduct.ProductId);
            return true;
        }

        /// <summary>
        /// A null transaction id, receipt or extra data becomes an empty string; extra data is
        /// empty, for example, for an id that was never requested.
        /// </summary>
        private TransactionProduct ToTransaction(Product product)
        {
            string extraInfo;
            _extraInfoByProductId.TryGetValue(product.definition.id, out extraInfo);
            return new TransactionProduct(product.definition.id, product.transactionID ?? string.Empty, string.Empty, product.receipt ?? string.Empty, extraInfo ?? string.Empty);
        }

        /// <summary>
        /// The invariant culture keeps the decimal point, so 4.99 is "4.99" on every device.
        /// localizedPriceString keeps the store's own format.
        /// </summary>
        private static StoreProductDetails ToDetails(Product product)
        {
            ProductMetadata metadata = product.metadata;
            return new StoreProductDetails(product.definition.id, metadata.localizedTitle, metadata.localizedDescription,
                metadata.localizedPrice.ToString(System.Globalization.CultureInfo.InvariantCulture), metadata.isoCurrencyCode, metadata.localizedPriceString);
        }

        private void RaiseProgress(PurchaseProgressStateType state, TransactionProduct transactionProduct, string errorMessage = "")
        {
            PurchaseProgressEvent.SafeInvoke(new PurchaseProgressEventArgs(state, transactionProduct, errorMessage));
        }
    }
}
