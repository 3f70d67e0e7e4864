/*
 * Runs purchases and product lookups for the store. Each product has an internal id and an
 * external store id, and methods map between the two. Transaction ids are tied to internal ids
 * through paired save and get methods in both directions, and an internal id can also carry an
 * upsale id. Initialize and BuyProduct return promises, with BuyProduct resolving to a
 * BuyProductResultType, and IsInitialized reports readiness.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames;
using PirateKings.Assets.Scripts.Framework.Services.Billing;
using RSG;

namespace PirateKings.Framework.Services.Billing
{
    public interface IPirateKingsShop
    {
        bool IsInitialized { get; }

        IList<string> ProductIds { get; }

        PremiumItemsHandler PremiumItemsHandler { get; }

        int ApprovedNativePackagesAmount { get; }
        IPromise<BuyProductResultType> BuyProduct(BuyProductRequest buyProductRequest);

        IPromise Initialize();

        PremiumItem GetPremiumItemByInternalId(string internalId);

        ShopProduct GetShopProductByExternalId(string externalId);

        string GetExternalIdByInternalId(string internalId);

        string GetFormattedPriceByExternalId(string packageId);

        string GetCurrencyCodeByExternalId(string packageId);

        bool DoesShopProductExistByExternalId(string producExtrnalId);

        void SaveInternalIdByTransactionId(string transactionId, string internalId);

        void SaveTransactionIdByInternalId(string internalId, string transactionId);

        string GetInternalIdByTransactionId(string transactionId);

        void UpdateUpsaleByInternalId(string internalId, string upsaleId);

        string GetTransactionIdByInternalId(string internalId);

        string TryGetUpsaleIdByInternalId(string internalId);

        bool HasMgap3ChestsShopItems();

        bool HasMgapPinataShopItems();

        /// <summary>
        /// GetMgapShopItems returns a list for one MgapType, while the two Has methods answer only
        /// for specific kinds.
        /// </summary>
        List<string> GetMgapShopItems(MgapType mgapType);
    }
}
