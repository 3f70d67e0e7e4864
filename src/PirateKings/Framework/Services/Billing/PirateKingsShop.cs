/*
 * Premium items are read from the cached login reply once, at the first Initialize. Store details
 * arrive later through the billing manager's product list event and are kept by external id, so
 * price and existence lookups give empty results until that event has succeeded once. Transaction
 * ids and internal ids are linked through the save manager, with each id used as a key holding the
 * other.
 */
using System.Collections.Generic;
using System.Linq;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Interfaces;
using MideRel.Billing.ProductObject;
using MideRel.SaveManger;
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames;
using PirateKings.Assets.Scripts.Framework.Services.Billing;
using PirateKings.Assets.Scripts.Framework.Signals.Billing;
using RSG;

namespace PirateKings.Framework.Services.Billing
{
    /// <summary>
    /// The game's shop: premium packages from the server joined with the products the store lists.
    /// A purchase runs as BuyProductCommand through BuyProductSignal; the transaction and internal
    /// IDs are saved both ways so that a purchase finished in a later session is still known.
    /// </summary>
    public class PirateKingsShop : IPirateKingsShop
    {
        /// <summary>
        /// Filled only by OnProductListUpdated; entries are overwritten but never removed.
        /// </summary>
        private readonly Dictionary<string, ShopProduct> _shopProductsByExternalId = new Dictionary<string, ShopProduct>();
        /// <summary>
        /// Kept in memory only, unlike the transaction links, so upsale ids last only for this
        /// session.
        /// </summary>
        private readonly Dictionary<string, string> _upsaleIdByInternalId = new Dictionary<string, string>();
        private readonly PremiumItemsHandler _premiumItemsHandler = new PremiumItemsHandler();

        [Inject]
        public IBillingManager BillingManager { get; set; }

        [Inject]
        public BuyProductSignal BuyProductSignal { get; set; }

        public bool IsInitialized { get; private set; }

        public IList<string> ProductIds
        {
            // Built anew on each read: items that share one external id give a single entry, and
            // items with no external id are left out.
            get { return _premiumItemsHandler.Items.Select(i => i.ExternalId).Where(id => !string.IsNullOrEmpty(id)).Distinct().ToList(); }
        }

        public PremiumItemsHandler PremiumItemsHandler
        {
            get { return _premiumItemsHandler; }
        }

        public int ApprovedNativePackagesAmount
        {
            // Counts product ids the store has sent details for; with ids A, B and C and details
            // only for A and C, this is 2.
            get { return ProductIds.Count(DoesShopProductExistByExternalId); }
        }

        public IPromise Initialize()
        {
            // Repeat calls resolve at once without reloading items or subscribing to the event
            // again.
            if (!IsInitialized)
            {
                // A login reply without premium items yields an empty item list, not null.
                _premiumItemsHandler.UpdateItems(LoginResponseContainer.LoginResponse.PremiumItems ?? new PremiumItem[0]);
                BillingManager.ProductListUpdatedEvent += OnProductListUpdated;
                IsInitialized = true;
            }

            return Promise.Resolved();
        }

        public IPromise<BuyProductResultType> BuyProduct(BuyProductRequest buyProductRequest)
        {
            var purchaseExecuted = new Promise<BuyProductResultType>();
            // The promise travels with the request, so whatever handles the signal is what settles
            // it; this method only returns it.
            BuyProductSignal.Dispatch(buyProductRequest, purchaseExecuted);
            return purchaseExecuted;
        }

        public PremiumItem GetPremiumItemByInternalId(string internalId)
        {
            return _premiumItemsHandler.GetByInternalId(internalId);
        }

        public ShopProduct GetShopProductByExternalId(string externalId)
        {
            ShopProduct product;
            // A null id returns null without reaching the dictionary, whose TryGetValue throws on
            // a null key.
            return externalId != null && _shopProductsByExternalId.TryGetValue(externalId, out product) ? product : null;
        }

        public string GetExternalIdByInternalId(string internalId)
        {
            PremiumItem item = GetPremiumItemByInternalId(internalId);
            return item == null ? null : item.ExternalId;
        }

        public string GetFormattedPriceByExternalId(string packageId)
        {
            ShopProduct product = GetShopProductByExternalId(packageId);
            // An unknown product gives an empty string, not null.
            return product == null ? string.Empty : product.FormattedPrice;
        }

        public string GetCurrencyCodeByExternalId(string packageId)
        {
            ShopProduct product = GetShopProductByExternalId(packageId);
            return product == null ? string.Empty : product.CurrencyCode;
        }

        public bool DoesShopProductExistByExternalId(string producExtrnalId)
        {
            return GetShopProductByExternalId(producExtrnalId) != null;
        }

        public void SaveInternalIdByTransactionId(string transactionId, string internalId)
        {
            // The transaction id is the key and the internal id the value; the reverse method
            // below stores the opposite link, so either id finds the other.
            JellySaveManager.SaveString(transactionId, internalId, true);
        }

        public void SaveTransactionIdByInternalId(string internalId, string transactionId)
        {
            JellySaveManager.SaveString(internalId, transactionId, true);
        }

        public string GetInternalIdByTransactionId(string transactionId)
        {
            // An unknown transaction id gives an empty string.
            return JellySaveManager.Load(transactionId, string.Empty);
        }

        public string GetTransactionIdByInternalId(string internalId)
        {
            // Both link directions share one key space in the save manager, so this returns
            // whatever was last saved under this internal id.
            return JellySaveManager.Load(internalId, string.Empty);
        }

        public void UpdateUpsaleByInternalId(string internalId, string upsaleId)
        {
            // A later call for the same internal id replaces the stored upsale id.
            _upsaleIdByInternalId[internalId] = upsaleId;
        }

        public string TryGetUpsaleIdByInternalId(string internalId)
        {
            string upsaleId;
            return internalId != null && _upsaleIdByInternalId.TryGetValue(internalId, out upsaleId) ? upsaleId : null;
        }

        public bool HasMgap3ChestsShopItems()
        {
            return GetMgapShopItems(MgapType.MGAP_3chests).Count > 0;
        }

        public bool HasMgapPinataShopItems()
        {
            return GetMgapShopItems(MgapType.MGAP_Pinata).Count > 0;
        }

        public List<string> GetMgapShopItems(MgapType mgapType)
        {
            // Returns each matching item's ID in item order; the list is empty when none match,
            // which the two Has checks above test.
            return _premiumItemsHandler.Items.Where(i => i.MgapType == mgapType).Select(i => i.ID).ToList();
        }

        private void OnProductListUpdated(ProductListUpdatedEventArgs args)
        {
            // A failed or empty update leaves the known products untouched.
            if (args == null || !args.IsUpdatedSuccessfully || args.StoreProductDetailList == null)
            {
                return;
            }

            foreach (StoreProductDetails details in args.StoreProductDetailList)
            {
                // Indexing by product id replaces an earlier entry for the same product, so a
                // later list refreshes prices without creating duplicates.
                _shopProductsByExternalId[details.ProductId] = new ShopProduct(details.ProductId, details.FormattedPrice, details.PriceCurrencyCode);
            }
        }
    }
}
