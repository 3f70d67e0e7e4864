/*
 * Checks purchases with the game server for the billing library. Each product is first matched to
 * a known premium item through its extra info. It is then sent to the client's validation call
 * with its receipt, signature, transaction ID and an ID read from the analytics super properties.
 * The response resolves a promise with success, or the problem handler settles it for each failure
 * case. Single verification passes that result to its callback; multiple verification collects
 * every result and calls back once.
 */
using System;
using System.Collections.Generic;
using MideRel.Billing.Misc;
using MideRel.Billing.ProductObject;
using MideRel.Billing.Verification;
using MideRel.Billing.Verification.Interfaces;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Types;
using PirateKings.Framework.Services.Billing;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Services.Billing.PurchaseVerifier
{
    /// <summary>
    /// Verifies store purchases with the game server: the transaction's premium item must be known
    /// and the server must approve the receipt. Every outcome comes back as a VerificationResult.
    /// Whoever installs it as the billing manager's verifier injects it.
    /// </summary>
    public class BasePurchaseVerifier : IVerifier
    {
        /// <summary>
        /// Settles the promise for every failure path of VerifyProduct.
        /// </summary>
        private readonly PurchaseVerifierProblemHandler _problemHandler = new PurchaseVerifierProblemHandler();

        [Inject] public CKMClient CkmClient { get; set; }
        [Inject] public IPirateKingsShop Shop { get; set; }

        public void Verify(TransactionProduct transactionProduct, Action<VerificationResult> verificationCallback)
        {
            VerifyProduct(transactionProduct).Done(result => verificationCallback.SafeInvoke(result));
        }

        public void VerifyMultiple(List<TransactionProduct> transactionProducts, Action<List<VerificationResult>> verificationCallback)
        {
            var results = new List<VerificationResult>();
            // An empty or null list calls back at once with an empty list.
            if (transactionProducts.IsNullOrEmpty())
            {
                verificationCallback.SafeInvoke(results);
                return;
            }

            foreach (TransactionProduct transactionProduct in transactionProducts)
            {
                VerifyProduct(transactionProduct).Done(result =>
                {
                    results.Add(result);
                    // Results arrive in response order, not list order, and the callback runs
                    // once, when the count reaches the list's length. For three products,
                    // whichever response comes back third triggers it.
                    if (results.Count == transactionProducts.Count)
                    {
                        verificationCallback.SafeInvoke(results);
                    }
                });
            }
        }

        private IPromise<VerificationResult> VerifyProduct(TransactionProduct transactionProduct)
        {
            var promise = new Promise<VerificationResult>();
            // The transaction's extra info is what ties it to an internal shop ID; without a
            // premium item for that ID no server call is made.
            string internalId = Shop.GetInternalIdByTransactionId(transactionProduct.ExtraInfo);
            if (Shop.GetPremiumItemByInternalId(internalId) == null)
            {
                _problemHandler.OnPremiumItemNotFound(promise, transactionProduct);
                return promise;
            }

            object appsflyerId;
            // A missing ID, or a stored value that is not a string, reaches the request as null.
            AnalyticsManager.SuperProperties.TryGetValue(AnalyticsManager.PlayerData.Ads_AppsFlyerId.ToString(), out appsflyerId);
            var request = new ValidateStorePurcahseRequest(transactionProduct.ProductId, internalId, transactionProduct.ReceiptData, transactionProduct.ReceiptSignature,
                TriggeredPremiumStoreSaleType.None, transactionProduct.TransactionId, string.Empty, appsflyerId as string,
                response => OnResponse(response, promise, transactionProduct));
            CkmClient.ValidateStorePurchase(request);
            return promise;
        }

        private void OnResponse(InAppPurchaseResponse response, Promise<VerificationResult> promise, TransactionProduct transactionProduct)
        {
            // Checks run in order, so a null response never reaches the connection, data or code
            // checks, and only valid data with an approved code counts as success.
            if (response == null)
            {
                _problemHandler.OnResponseNull(promise, transactionProduct);
            }
            else if (response.IsConnectionFailure)
            {
                _problemHandler.OnTimeOut(promise, transactionProduct);
            }
            else if (!response.IsDataValid())
            {
                _problemHandler.OnResponseNotValid(response, promise, transactionProduct);
            }
            else if (response.ResponseCode != InAppPurchaseResponse.ResponseCodeType.Approved)
            {
                _problemHandler.OnResponseCodeNotValid(response, promise, transactionProduct);
            }
            else
            {
                promise.Resolve(new VerificationResult(transactionProduct, PurchaseProgressStateType.VerificationSuccess));
            }
        }
    }
}
