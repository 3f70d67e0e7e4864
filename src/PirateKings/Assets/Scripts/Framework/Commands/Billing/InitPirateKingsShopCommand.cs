/*
 * Sets up the shop catalog and the billing product list, then stays alive to log analytics for
 * products the store reports as already owned. If billing is initialized and a login response
 * exists, Execute initializes the shop and requests the product list at once. Otherwise it waits
 * for the logged-in event, does the same and subscribes to product list updates. When the list
 * arrives with owned products, each terminal purchase progress event counts one down and is logged
 * with a Login trigger.
 */
using MideRel;
using MideRel.SaveManger;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Services.Billing;
using strange.extensions.command.impl;
using System.Collections.Generic;
using MideRel.Billing.BillingEventArgs;
using MideRel.Billing.Interfaces;
using MideRel.Billing.Misc;
using MideRel.Billing.ProductObject;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Managers.Analytics.Events;

namespace PirateKings.Assets.Scripts.Framework.Commands.Billing
{
    public class InitPirateKingsShopCommand : Command
    {
        /// <summary>
        /// Number of owned products still awaiting a final progress event; it is set from the
        /// product list update and decremented for each terminal event.
        /// </summary>
        int _userOwnedProducts;

        [Inject]
        public IPirateKingsShop Shop { get; set; }

        [Inject]
        public IBillingManager BillingManager { get; set; }

        public InitPirateKingsShopCommand()
        {
        }

        public override void Execute()
        {
            Retain();
            if (BillingManager.IsBillingInitialized && LoginResponseContainer.LoginResponse != null)
            {
                InitializePirateKingsProductsInShop();
                InitializeBillingProducts();
            }
            else
            {
                // Removing before adding keeps one subscription if this handler was already
                // attached.
                JellyServiceLocator.GameplayEventBus.OnLoggedIn -= OnBillingInitialized;
                JellyServiceLocator.GameplayEventBus.OnLoggedIn += OnBillingInitialized;
            }
        }

        public override void Release()
        {
            base.Release();
            // Both endings remove all three subscriptions, whichever of them were added.
            UnsubscribeFromEvents();
        }

        public override void Fail()
        {
            base.Fail();
            UnsubscribeFromEvents();
        }

        void UnsubscribeFromEvents()
        {
            BillingManager.ProductProgressUpdatedEvent -= OnProductProgress;
            BillingManager.ProductListUpdatedEvent -= OnProductListUpdatedEvent;
            JellyServiceLocator.GameplayEventBus.OnLoggedIn -= OnBillingInitialized;
        }

        /// <summary>
        /// Runs on the logged-in event; the LoginResponse argument is not read.
        /// </summary>
        void OnBillingInitialized(LoginResponse loginResponse)
        {
            InitializePirateKingsProductsInShop();
            InitializeBillingProducts();

            BillingManager.ProductListUpdatedEvent -= OnProductListUpdatedEvent;
            BillingManager.ProductListUpdatedEvent += OnProductListUpdatedEvent;
        }

        void InitializePirateKingsProductsInShop()
        {
            Shop.Initialize();
        }

        void InitializeBillingProducts()
        {
            // Copies the shop's product ids into a new list for the billing manager.
            List<string> products = new List<string>(Shop.ProductIds);
            BillingManager.UpdateProductList(products, new List<string>());
        }

        void OnProductListUpdatedEvent(ProductListUpdatedEventArgs args)
        {
            // A null update ends the command with Release, not Fail.
            if (args == null)
            {
                Debugger.Log("InitPirateKingsShopCommand received null ProductListUpdatedEventArgs from billing engine", Debugger.LogLevelType.Error, LogEntryCategory.Billing);
                Release();
                return;
            }
            
            // For example, two owned products set the count to 2 and keep the command alive for
            // two terminal progress events; with none, it releases right away.
            _userOwnedProducts = args.UserOwnedProducts.IsNullOrEmpty() ? 0 : args.UserOwnedProducts.Count;
            if (_userOwnedProducts <= 0)
            {
                Release();
            }
            else
            {
                BillingManager.ProductProgressUpdatedEvent -= OnProductProgress;
                BillingManager.ProductProgressUpdatedEvent += OnProductProgress;
            }
        }

        void OnProductProgress(PurchaseProgressEventArgs args)
        {
            // Start and cancel states are not counted; only error and consume states reduce the
            // owned count.
            switch (args.ProgressState)
            {
                case PurchaseProgressStateType.PurchaseError:
                case PurchaseProgressStateType.VerificationError:
                case PurchaseProgressStateType.VerificationFailed:
                case PurchaseProgressStateType.PurchaseConsumeError:
                    OnPurchaseProgressComplete(AnalyticsManager.ComplexEventType.InApp_Purchase_Fail, args);
                    break;
                case PurchaseProgressStateType.PurchaseConsumeSuccess:
                    OnPurchaseProgressComplete(AnalyticsManager.ComplexEventType.InApp_Purchase_Approved, args);
                    break;
            }
        }

        void OnPurchaseProgressComplete(AnalyticsManager.ComplexEventType complexEventType, PurchaseProgressEventArgs args)
        {
            // Decremented before the item lookup, so events for unknown items still count down.
            _userOwnedProducts--;

            // ExtraInfo holds the transaction id that BuyProductCommand saved against the internal
            // id, which leads back to the premium item.
            string transactionId = args.TransactionProduct.ExtraInfo;

            string internalId = Shop.GetInternalIdByTransactionId(transactionId);
            PremiumItem premiumItem = Shop.GetPremiumItemByInternalId(internalId);
            if(premiumItem == null)
            {
                return;
            }
            
            // Logged with a Login trigger and empty trigger data and amount, because no
            // BuyProductRequest exists for these purchases.
            var inAppEventData = new InAppEventData(complexEventType, premiumItem, PurchaseTriggerType.Login, string.Empty, args.ErrorMessage, string.Empty);
            AnalyticsManager.LogInAppEvent(inAppEventData);

            if (_userOwnedProducts <= 0)
            {
                Release();
            }
        }
    }
}
