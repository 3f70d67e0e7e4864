/*
 * Builds a request that carries a store purchase's identifiers, receipt, signature, sale type,
 * transaction id and two tracking ids, along with the player credentials passed to the base
 * request.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Types;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// A store purchase for the server to validate: the product, its receipt and the transaction.
    /// </summary>
    public class InAppPurchaseRequest : BasePlayerRequest
    {
        /// <summary>
        /// Every argument is stored unchanged; nothing here validates the values or checks them for
        /// null.
        /// </summary>
        public InAppPurchaseRequest(string secretKey, string sessionToken, string businessToken, string externalId, string internalId, string receipt,
            string signature, TriggeredPremiumStoreSaleType saleType, string transactionId, string advertiserId, string appsflyerId)
            : base(secretKey, sessionToken, businessToken)
        {
            ExternalId = externalId;
            InternalId = internalId;
            Receipt = receipt;
            Signature = signature;
            SaleType = saleType;
            TransactionId = transactionId;
            AdvertiserId = advertiserId;
            AppsflyerId = appsflyerId;
        }

        /// <summary>
        /// Setters are private and only the constructor assigns these properties, so a built
        /// request keeps the values it was given.
        /// </summary>
        public string ExternalId { get; private set; }
        public string InternalId { get; private set; }
        public string Receipt { get; private set; }
        public string Signature { get; private set; }
        public TriggeredPremiumStoreSaleType SaleType { get; private set; }
        public string TransactionId { get; private set; }
        public string AdvertiserId { get; private set; }
        public string AppsflyerId { get; private set; }
    }
}
