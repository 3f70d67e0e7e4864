/*
 * Reports the result of a product list refresh: a success flag, an error message, the products the
 * user owns and the store's product details, all set once in the constructor. ToString turns them
 * into a multi-line report with one line per item.
 */
using System.Collections.Generic;
using System.Text;
using MideRel.Billing.ProductObject;
using MideRel.Extensions;

namespace MideRel.Billing.BillingEventArgs
{
    public class ProductListUpdatedEventArgs
    {
        /// <summary>
        /// The lists are stored as the same references the caller passed, so later changes the
        /// caller makes to them show up here; errorMessage defaults to an empty string.
        /// </summary>
        public ProductListUpdatedEventArgs(
            bool isUpdatedSuccessfully,
            List<TransactionProduct> userOwnedProducts,
            List<StoreProductDetails> storeProductDetailList,
            string errorMessage = "")
        {
            this.IsUpdatedSuccessfully = isUpdatedSuccessfully;
            this.UserOwnedProducts = userOwnedProducts;
            this.StoreProductDetailList = storeProductDetailList;
            this.ErrorMessage = errorMessage;
        }


        public bool IsUpdatedSuccessfully { get; private set; }
        public string ErrorMessage { get; private set; }
        public List<TransactionProduct> UserOwnedProducts { get; private set; }
        public List<StoreProductDetails> StoreProductDetailList { get; private set; }


        public override string ToString()
        {
            var eventArgsStatus = new StringBuilder();
            eventArgsStatus.AppendLine("\n[ProductListUpdatedEventArgs]");
            eventArgsStatus.AppendLine("IsUpdatedSuccessfully: " + this.IsUpdatedSuccessfully);
            eventArgsStatus.AppendLine("ErrorMessage: " + this.ErrorMessage);

            eventArgsStatus.AppendLine("UserOwnedProducts: ");
            // A list that is null or empty prints a placeholder line instead of items; for
            // example, an empty owned list yields the UserOwnedProducts header followed by the "No
            // owned products" line.
            if (this.UserOwnedProducts.IsNullOrEmpty())
            {
                eventArgsStatus.AppendLine("***** No owned products. *****");
            }
            else
            {
                foreach (var item in this.UserOwnedProducts)
                {
                    eventArgsStatus.AppendLine(item.ToString());
                }
            }

            eventArgsStatus.AppendLine("StoreProductDetailList: ");
            if (this.StoreProductDetailList.IsNullOrEmpty())
            {
                eventArgsStatus.AppendLine("***** Store listing is empty. *****");
            }
            else
            {
                // Each store product is printed on its own line through its ToString.
                foreach (var item in this.StoreProductDetailList)
                {
                    eventArgsStatus.AppendLine(item.ToString());
                }
            }

            return eventArgsStatus.ToString();
        }
    }
}
