// Stand-in for Unity IAP (UnityEngine.Purchasing, not the SDK): the store starts with the products given, each priced $0.01 as the editor's fake store prices them, and every purchase fails as cancelled unless a test called StandInStore.SetNextPurchasePaid.
using System.Collections.Generic;
using System.Linq;
using StandIn.Sdks;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public bool enabled { get; } = true;
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; set; } = string.Empty;
        public string localizedTitle { get; set; } = string.Empty;
        public string localizedDescription { get; set; } = string.Empty;
        public string isoCurrencyCode { get; set; } = string.Empty;
        public decimal localizedPrice { get; set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, bool available)
        {
            this.definition = definition;
            availableToPurchase = available;
            metadata = new ProductMetadata { localizedTitle = definition.id, localizedPriceString = "$0.01", localizedPrice = 0.01m, isoCurrencyCode = "USD" };
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; private set; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }

        public Product WithStoreSpecificID(string id)
        {
            return all.FirstOrDefault(p => p.definition.storeSpecificId == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Definitions = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored, so every builder feeds the same kind of store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Definitions.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// OnInitialized is called before this returns, while the real Unity IAP reports
        /// initialization later, asynchronously.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StandInStore(listener, builder.Definitions.Select(d => new Product(d, true)).ToArray());
            SdkLog.Call("Unity IAP", "initialized with " + controller.products.all.Length + " products");
            listener.OnInitialized(controller, controller);
        }
    }

    public class StandInStore : IStoreController, IExtensionProvider
    {
        private static readonly HashSet<string> _paidNext = new HashSet<string>();
        private static int _transactionCount;
        private readonly IStoreListener _listener;

        internal StandInStore(IStoreListener listener, Product[] products)
        {
            _listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        public static void SetNextPurchasePaid(string productId)
        {
            _paidNext.Add(productId);
        }

        public void InitiatePurchase(string productId)
        {
            InitiatePurchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, productId, ProductType.Consumable), false));
        }

        public void InitiatePurchase(Product product)
        {
            if (!product.availableToPurchase)
            {
                SdkLog.Call("Unity IAP", "purchase of unknown product " + product.definition.id + " failed");
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!_paidNext.Remove(product.definition.id))
            {
                SdkLog.Call("Unity IAP", "purchase of " + product.definition.id + " not paid (cancelled)");
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                return;
            }
            product.transactionID = "stand-in-" + ++_transactionCount;
            product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
            SdkLog.Call("Unity IAP", "purchase of " + product.definition.id + " paid by the test hook, transaction " + product.transactionID);
            // The result of ProcessPurchase is ignored, so Pending leaves nothing pending; in the
            // real Unity IAP a pending purchase is delivered again until ConfirmPendingPurchase is
            // called.
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public void ConfirmPendingPurchase(Product product)
        {
            // Only logs in this stub, while the real store finishes the pending transaction here.
            SdkLog.Call("Unity IAP", "confirmed " + product.transactionID);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            // Always default(T), which is null for an interface type; the real Unity IAP returns
            // the store's extension.
            return default(T);
        }
    }
}
