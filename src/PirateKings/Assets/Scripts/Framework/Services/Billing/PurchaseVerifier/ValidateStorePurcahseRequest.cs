/*
 * Holds the data for one call that validates a store purchase: the purchase's identifiers and
 * receipt data, the sale type, advertising attribution ids, and an optional callback for the
 * InAppPurchaseResponse. Every value is set once in the constructor, and the private setters stop
 * it from changing after that. ToString writes each value on its own labeled line for logging and
 * leaves out the callback.
 */
using System;
using System.Text;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Types;

namespace PirateKings.Assets.Scripts.Framework.Services.Billing.PurchaseVerifier
{
    public class ValidateStorePurcahseRequest
    {
        /// <summary>
        /// Nothing is checked here, so null or empty strings are stored as given; the callback
        /// defaults to null, and code that calls it must first test for that.
        /// </summary>
        public ValidateStorePurcahseRequest(string externalId, string internalId, string receipt, string signature,
            TriggeredPremiumStoreSaleType saleType, string transactionId, string advertiserId, string appsflyerId, Action<InAppPurchaseResponse> callback = null)
        {
            ExternalId = externalId;
            InternalId = internalId;
            Reciept = receipt;
            Signature = signature;
            SaleType = saleType;
            TransactionId = transactionId;
            AdvertiserID = advertiserId;
            AppsflyerID = appsflyerId;
            Callback = callback;
        }

        public string ExternalId { get; private set; }
        public string InternalId { get; private set; }
        public string Reciept { get; private set; }
        public string Signature { get; private set; }
        public TriggeredPremiumStoreSaleType SaleType { get; private set; }
        public string TransactionId { get; private set; }
        public string AdvertiserID { get; private set; }
        public string AppsflyerID { get; private set; }
        public Action<InAppPurchaseResponse> Callback { get; private set; }

        /// <summary>
        /// String.Format writes a null value as empty text, so a missing field still prints its
        /// label, for example "Signature: ". AppendLine ends every entry with a newline, including
        /// the last one.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(String.Format("ExternalId: {0}", ExternalId));
            sb.AppendLine(String.Format("InternalId: {0}", InternalId));
            sb.AppendLine(String.Format("Reciept: {0}", Reciept));
            sb.AppendLine(String.Format("Signature: {0}", Signature));
            sb.AppendLine(String.Format("SaleType: {0}", SaleType));
            sb.AppendLine(String.Format("TransactionId: {0}", TransactionId));
            sb.AppendLine(String.Format("AdvertiserID: {0}", AdvertiserID));
            sb.AppendLine(String.Format("AppsflyerID: {0}", AppsflyerID));

            return sb.ToString();
        }

    }


}
