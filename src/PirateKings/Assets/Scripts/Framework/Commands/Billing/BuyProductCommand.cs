/*
 * Drives one in-app purchase from request to result. Execute looks up the requested premium item
 * and shop product and fails at once if either is missing. Otherwise it subscribes to billing
 * progress events, locks input behind a loading overlay through BuyProductCommandViewControl,
 * records the transaction ids in the shop and asks the billing manager to purchase. Terminal
 * progress states resolve the caller-supplied promise with Success, Failure or Canceled and log
 * analytics. Resolving that promise releases the command, and both Release and Fail unsubscribe
 * and undo the overlay.
 */
using System;
using MideRel;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Framework.Services.Billing;
using strange.extensions.command.impl;
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using MideRel.SaveManger;
using PirateKings.Assets.Scripts.Managers.Analytics.Events;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.GUI;
using PirateKings.GUI.Darkbackground;
using PirateKings.Input;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Interfaces;
using MideRel.Billing.Misc;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Commands.Billing
{
    public class BuyProductCommand : Command
    {
        [Inject]
        public IPirateKingsShop Shop { get; set; }

        [Inject]
        public IBillingManager BillingManager { get; set; }

        readonly BuyProductRequest _sourceRequest;
        /// <summary>
        /// Owned by the caller. This command resolves it on a terminal progress state and ends
        /// itself when it settles: it releases on any resolved result and fails only if the promise
        /// is rejected.
        /// </summary>
        readonly Promise<BuyProductResultType> _purchaseExcutedPromise;
        readonly BuyProductCommandViewControl _viewControl;

        // transaction currentlyOccuring
        BuyProductRequest _buyProductRequest;
        /// <summary>
        /// Both ids are set per transaction in StartTransaction and are used as save keys, which
        /// are deleted once the purchase is consumed or canceled.
        /// </summary>
        string _lastTransactionId;
        string _lastInternalId;

        public BuyProductCommand(BuyProductRequest buyRequest, Promise<BuyProductResultType> purchaseExcutedPromise)
        {
            _sourceRequest = buyRequest;
            _purchaseExcutedPromise = purchaseExcutedPromise;
            _viewControl = new BuyProductCommandViewControl();
        }

        public override void Execute()
        {
            Retain();

            PremiumItem premiumItem = Shop.GetPremiumItemByInternalId(_sourceRequest.ProductInternalId);
            ShopProduct shopProduct = Shop.GetShopProductByExternalId(_sourceRequest.ProductExternalId);

            LogBeginningOfPurchase(premiumItem, shopProduct);

            if(premiumItem == null || shopProduct == null)
            {
                Fail();
                return;
            }

            // Removing before adding keeps a single subscription even if this handler was already
            // attached.
            BillingManager.ProductProgressUpdatedEvent -= OnProductProgress;
            BillingManager.ProductProgressUpdatedEvent += OnProductProgress;

            _viewControl.HandlePurchaseStart();

            // Failure and Canceled results still resolve the promise, so they release the command
            // rather than fail it; the Catch runs only on rejection.
            PurchaseProduct(_sourceRequest)
            .Then((resultType) =>
            {
                Release();
            })
            .Catch((exception) =>
            {
                Fail();
            });
        }

        IPromise<BuyProductResultType> PurchaseProduct(BuyProductRequest buyProductRequest)
        {
            StartTransaction(buyProductRequest);
            return _purchaseExcutedPromise;
        }

        void StartTransaction(BuyProductRequest buyProductRequest)
        {
            // A new GUID is made for each purchase and sent in the PurchaseRequest. Progress
            // events carry it in TransactionProduct.ExtraInfo, which InitPirateKingsShopCommand
            // looks up to find the internal id.
            _lastTransactionId = Guid.NewGuid().ToString();
            _lastInternalId = buyProductRequest.ProductInternalId;

            // The mappings are stored in both directions, so a transaction id can be resolved to
            // its product and a product to its latest transaction.
            Shop.SaveInternalIdByTransactionId(_lastTransactionId, buyProductRequest.ProductInternalId);
            Shop.SaveTransactionIdByInternalId(buyProductRequest.ProductInternalId, _lastTransactionId);

            _buyProductRequest = buyProductRequest;

            var request = new PurchaseRequest(buyProductRequest.ProductExternalId, _lastTransactionId);

            BillingManager.PurchaseProduct(request);
        }

        /// <summary>
        /// Only the states listed below are handled; any other progress state is logged and
        /// otherwise ignored.
        /// </summary>
        void OnProductProgress(PurchaseProgressEventArgs purchaseProgressEventArgs)
        {
            Debugger.Log(string.Format("<BILLING> Purchase Progress State: {0}, PackageID: {1}, TransactionID: {2} <BILLING>",
                purchaseProgressEventArgs.ProgressState, purchaseProgressEventArgs.TransactionProduct.ProductId, purchaseProgressEventArgs.TransactionProduct.ExtraInfo), Debugger.LogLevelType.Log, LogEntryCategory.Billing);

            switch(purchaseProgressEventArgs.ProgressState)
            {
                case PurchaseProgressStateType.PurchaseStart:
                    // PurchaseStart only logs analytics and leaves the promise pending.
                    LogInAppEvent(AnalyticsManager.ComplexEventType.InApp_Purchase_Popup_Opened, purchaseProgressEventArgs);
                    break;
                case PurchaseProgressStateType.PurchaseCanceled:
                    OnPurchaseCanceled(purchaseProgressEventArgs);
                    break;
                case PurchaseProgressStateType.PurchaseError:
                // All error and verification states resolve as Failure; unlike success and cancel,
                // they leave the saved transaction keys in place.
                case PurchaseProgressStateType.VerificationError:
                case PurchaseProgressStateType.VerificationFailed:
                case PurchaseProgressStateType.PurchaseConsumeError:
                    Debugger.Log(string.Format("<BILLING> Purchase Error, ErrorMessage: {0} <BILLING>", purchaseProgressEventArgs.ErrorMessage), Debugger.LogLevelType.Error, LogEntryCategory.Billing);
                    OnPurchaseProgress(purchaseProgressEventArgs, BuyProductResultType.Failure, AnalyticsManager.ComplexEventType.InApp_Purchase_Fail);
                    break;
                case PurchaseProgressStateType.PurchaseConsumeSuccess:
                    OnPurchaseProgress(purchaseProgressEventArgs, BuyProductResultType.Success, AnalyticsManager.ComplexEventType.InApp_Purchase_Approved);
                    // The keys are deleted only after the promise has been resolved and the
                    // analytics event logged.
                    JellySaveManager.DeleteKey(_lastTransactionId, false);
                    JellySaveManager.DeleteKey(_lastInternalId, false);
                    break;
            }
        }

        void OnPurchaseCanceled(PurchaseProgressEventArgs purchaseProgressEventArgs)
        {
            OnPurchaseProgress(purchaseProgressEventArgs, BuyProductResultType.Canceled, AnalyticsManager.ComplexEventType.InApp_Purchase_Canceled);
            JellySaveManager.DeleteKey(_lastTransactionId, false);
            JellySaveManager.DeleteKey(_lastInternalId, false);
        }

        void CancelTransaction(CancelTransactionResponse response)
        {
            if(response == null)
            {
                return;
            }

            Debugger.Log(string.Format("<BILLING> Canceled Transaction, ResponseCode: {0} <BILLING>", response.ResponseCode), Debugger.LogLevelType.Log, LogEntryCategory.Billing);
        }
        
        void OnPurchaseProgress(PurchaseProgressEventArgs purchaseProgressEventArgs, BuyProductResultType buyProductResultType, AnalyticsManager.ComplexEventType eventType)
        {
            // Resolving triggers the Then in Execute, which releases the command; the analytics
            // call below still runs afterwards.
            _purchaseExcutedPromise.Resolve(buyProductResultType);
            LogInAppEvent(eventType, purchaseProgressEventArgs);
        }

        public override void Release()
        {
            // Cleanup runs before the base call on both release and failure, so the progress
            // subscription is removed and the overlay undone on either ending.
            CleanUpCommand();

            base.Release();
        }

        public override void Fail()
        {
            CleanUpCommand();

            base.Fail();
        }

        void CleanUpCommand()
        {
            BillingManager.ProductProgressUpdatedEvent -= OnProductProgress;
            _viewControl.HandlePurchaseEnd();
        }

        /// <summary>
        /// Logs whether the requested item exists; Execute fails right after this when it does not.
        /// </summary>
        static void LogBeginningOfPurchase(PremiumItem premiumItem, ShopProduct shopProduct)
        {
            if(premiumItem != null && shopProduct != null)
            {
                Debugger.Log(string.Format("<BILLING> Buying item {0} of type {1} <BILLING>", premiumItem.ExternalId, shopProduct.ID), Debugger.LogLevelType.Log, LogEntryCategory.Billing);
            }
            else
            {
                Debugger.Log("<BILLING> Trying to buy item doesn't exist in shop <BILLING>", Debugger.LogLevelType.Error, LogEntryCategory.Billing);
            }
        }

        void LogInAppEvent(AnalyticsManager.ComplexEventType complexEventType, PurchaseProgressEventArgs purchaseProgressEventArgs)
        {
            // The premium item is looked up from the billing product id. The trigger data comes
            // from _buyProductRequest, which StartTransaction sets.
            PremiumItem premiumItem = Shop.GetPremiumItemByInternalId(purchaseProgressEventArgs.TransactionProduct.ProductId);
            var inAppEventData = new InAppEventData(complexEventType, premiumItem, _buyProductRequest.Trigger, _buyProductRequest.PurchaseTriggerData, purchaseProgressEventArgs.ErrorMessage, _buyProductRequest.InAppItemTypeAmount);

            AnalyticsManager.LogInAppEvent(inAppEventData);
        }
    }
}
