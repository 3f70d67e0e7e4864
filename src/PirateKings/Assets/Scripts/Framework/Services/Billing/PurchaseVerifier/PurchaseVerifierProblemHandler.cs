/*
 * Turns each kind of failed server check of an in-app purchase into a verification result that
 * carries a failure state and a message. Each public handler builds its message from the
 * transaction's ExtraInfo plus one detail: the response code, the error code or the product id. It
 * then records the message through its own crash-report log call and hands off to one shared
 * routine. That routine resolves the caller's promise instead of rejecting it, so the failure
 * reaches the caller's success path as a result. The class holds no state, so one instance can
 * serve any number of transactions.
 */
using MideRel;
using MideRel.Billing;
using MideRel.Billing.Misc;
using MideRel.Billing.ProductObject;
using MideRel.Billing.Verification;
using JsonFx.Json;
using PirateKings.Assets.Scripts.Framework.Views;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Debug;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using UnityEngine;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Services.Billing.PurchaseVerifier
{
    public class PurchaseVerifierProblemHandler
    {
        public PurchaseVerifierProblemHandler()
        {
        }

        /// <summary>
        /// Covers a response that arrived but whose response code marks the purchase invalid; this
        /// is reported as VerificationFailed, a verdict on the purchase rather than a transport
        /// error.
        /// </summary>
        public void OnResponseCodeNotValid(InAppPurchaseResponse response, Promise<VerificationResult> purchaseVerificationPromise, TransactionProduct transactionProduct)
        {
            string errorMessage = string.Format("<BILLING> Purchase validation Not Valid, TransactionId: {0}, TransactionCode: {1} <BILLING>", transactionProduct.ExtraInfo, response.ResponseCode);
            CrashlyticsCustomLogsManager.LogBillingVerificationFailedResponseCodeNotValid(PurchaseProgressStateType.VerificationFailed.ToString(), errorMessage);
            OnVerificationProblem(transactionProduct, PurchaseProgressStateType.VerificationFailed, errorMessage, purchaseVerificationPromise);
        }

        /// <summary>
        /// Same VerificationFailed outcome as the response-code case, but the message carries the
        /// response's ErrorCode instead.
        /// </summary>
        public void OnResponseNotValid(InAppPurchaseResponse response, Promise<VerificationResult> purchaseVerificationPromise, TransactionProduct transactionProduct)
        {
            string errorMessage = string.Format("<BILLING> Purchase validation Not Valid, TransactionId: {0}, ErrorCode: {1} <BILLING>", transactionProduct.ExtraInfo, response.ErrorCode);
            CrashlyticsCustomLogsManager.LogBillingVerificationFailedResponseNotValid(PurchaseProgressStateType.VerificationFailed.ToString(), errorMessage);
            OnVerificationProblem(transactionProduct, PurchaseProgressStateType.VerificationFailed, errorMessage, purchaseVerificationPromise);
        }

        /// <summary>
        /// A missing response object counts as VerificationError, unlike the two not-valid cases,
        /// which report VerificationFailed.
        /// </summary>
        public void OnResponseNull(Promise<VerificationResult> purchaseVerificationPromise, TransactionProduct transactionProduct)
        {
            string errorMessage = string.Format("<BILLING> Purchase validation response Null, TransactionId: {0} <BILLING>", transactionProduct.ExtraInfo);
            CrashlyticsCustomLogsManager.LogBillingVerificationErrorResponseNull(PurchaseProgressStateType.VerificationError.ToString(), errorMessage);
            OnVerificationProblem(transactionProduct, PurchaseProgressStateType.VerificationError, errorMessage, purchaseVerificationPromise);
        }

        /// <summary>
        /// Handled as VerificationError, like a null response; the message names both the product
        /// and the transaction.
        /// </summary>
        public void OnTimeOut(Promise<VerificationResult> purchaseVerificationPromise, TransactionProduct transactionProduct)
        {
            string errorMessage = string.Format("<BILLING> The server verification Timed out for {0}, transaction {1} <BILLING>", transactionProduct.ProductId, transactionProduct.ExtraInfo);
            CrashlyticsCustomLogsManager.LogBillingVerificationErrorTimeOut(PurchaseProgressStateType.VerificationError.ToString(), errorMessage);
            OnVerificationProblem(transactionProduct, PurchaseProgressStateType.VerificationError, errorMessage, purchaseVerificationPromise);
        }

        /// <summary>
        /// This is the only case mapped to VerificationErrorToConsume, which keeps it apart from
        /// the other errors; the message puts the product id where the other handlers put the
        /// transaction id.
        /// </summary>
        public void OnPremiumItemNotFound(Promise<VerificationResult> purchaseVerificationPromise, TransactionProduct transactionProduct)
        {
            string errorMessage = string.Format("<BILLING> Premium Item {0} could not be found: {1} <BILLING>", transactionProduct.ProductId, transactionProduct.ExtraInfo);
            CrashlyticsCustomLogsManager.LogBillingVerificationErrorPremiumItemNotFound(PurchaseProgressStateType.VerificationErrorToConsume.ToString(), errorMessage);
            OnVerificationProblem(transactionProduct, PurchaseProgressStateType.VerificationErrorToConsume, errorMessage, purchaseVerificationPromise);
        }

        /// <summary>
        /// An RSG promise can be resolved only once, so each transaction's promise should reach
        /// exactly one of the handlers above. The promise is resolved before the message goes to
        /// the debug log and the trace log under the "Main" entry.
        /// </summary>
        private void OnVerificationProblem(TransactionProduct transactionProduct, PurchaseProgressStateType type, string errorMessage, Promise<VerificationResult> purchaseVerificationPromise)
        {
            purchaseVerificationPromise.Resolve(new VerificationResult(transactionProduct, type, errorMessage));
            Debugger.Log(errorMessage, Debugger.LogLevelType.Error, LogEntryCategory.Billing);
            JellyServiceLocator.TraceLogManager.WriteEntry(errorMessage, "Main");
        }



    }
}
