/*
 * Buys the collections premium package through the shop as a retained command. The product id is
 * the first item of the login response's spin store premium package. It is stored on the purchase
 * signal and mapped to the store's external id to build the request. A missing package fails at
 * once with an error popup. Otherwise the shop result picks the outcome: Release on success, an
 * error popup and Fail on failure, and a Fail without a popup on cancel.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using PirateKings.Collections.Signals;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Billing;
using strange.extensions.command.impl;
using System.Linq;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Collections.Commands
{
    public class CollectionsPurchaseCommand : Command
    {
        [Inject]
        public IPopupManager PopupManager { get; set; }
        [Inject]
        public IPirateKingsShop PirateKingsShop { get; set; }
        [Inject]
        public CollectionsPurchaseSignal CollectionsPurchaseSignal { get; set; }

        public CollectionsPurchaseCommand()
        {
        }

        public override void Execute()
        {
            Retain();
            BuyProductRequest buyProductRequest = GenerateBuyProductRequest();
            if (buyProductRequest == null)
            {
                DisplayError(string.Empty);
                CrashlyticsCustomLogsManager.LogCollectionsError("Collection CRM Purchase fail", "Collection purchase package not found");
                Fail();
                return;
            }

            PirateKingsShop.BuyProduct(buyProductRequest)
                .Then(type => OnBuyProductResponse(type))
                .Catch(exception => {
                    DisplayError(exception.ToString());
                    Fail();
                });
        }

        /// <summary>
        /// Any exception while reading the package is swallowed and reported as null, which Execute
        /// turns into an immediate failure. Examples are an empty item list, where First throws, or
        /// a null login response.
        /// </summary>
        private BuyProductRequest GenerateBuyProductRequest()
        {
            try
            {
                string collectionsPurchaseProductId =
                    LoginResponseContainer.LoginResponse.SpinStorePremiumPackage.Items.First().ID;
                // Set before the external id lookup, so the signal holds the internal id even if
                // that lookup throws.
                CollectionsPurchaseSignal.premiumItemInternalId = collectionsPurchaseProductId;

                string collectionsPurchaseProductExternalId =
                    PirateKingsShop.GetExternalIdByInternalId(collectionsPurchaseProductId);

                return new BuyProductRequest(collectionsPurchaseProductExternalId, collectionsPurchaseProductId,
                    PurchaseTriggerType.Collections, string.Empty, string.Empty);
            }
            catch
            {
                return null;
            }
        }

        private void OnBuyProductResponse(BuyProductResultType type)
        {
            switch (type)
            {
                case BuyProductResultType.Success:
                    Release();
                    break;
                case BuyProductResultType.Failure:
                    DisplayError(string.Empty);
                    Fail();
                    break;
                // A cancel fails the command without showing the error popup.
                case BuyProductResultType.Canceled:
                    Fail();
                    break;
            }
        }

        private void DisplayError(string message = "")
        {
            Debugger.Log(string.Format("Collections purchase failed: {0}", message), Debugger.LogLevelType.Error, LogEntryCategory.Collections);
            PopupManager.ShowTextMessage(PirateKingStrings.SimpleTextPopup.PurchaseFailure, false, 2f);
        }
    }
}
