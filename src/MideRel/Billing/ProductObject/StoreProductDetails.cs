/*
 * Describes a store product with text fields for id, title, description, price, currency code and
 * formatted price, all fixed at construction. ToString renders them one per line for logging. Two
 * static factories build fake entries with fixed USD prices, for use without a real store.
 */
using System.Text;

namespace MideRel.Billing.ProductObject
{
#pragma warning disable 0649

	public class StoreProductDetails
	{
		public string ProductId { get; private set; }
		public string Title { get; private set; }
		public string Description { get; private set; }
		public string Price { get; private set; }
		public string PriceCurrencyCode { get; private set; }
		public string FormattedPrice { get; private set; }

		public StoreProductDetails(string productId, string title, string description, string price, string priceCurrencyCode, string formattedPrice)
		{
			ProductId = productId;
			Title = title;
			Description = description;
			Price = price;
			PriceCurrencyCode = priceCurrencyCode;
			FormattedPrice = formattedPrice;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// Each AppendLine ends its line with a newline, so the returned text ends with a
			// trailing newline.
			sb.AppendLine("[StoreProductDetails]");
			sb.AppendLine("ProductId: " + ProductId);
			sb.AppendLine("Title: " + Title);
			sb.AppendLine("Description: " + Description);
			sb.AppendLine("Price: " + Price);
			sb.AppendLine("PriceCurrencyCode: " + PriceCurrencyCode);
			sb.AppendLine("FormattedPrice: " + FormattedPrice);
			return sb.ToString();
		}

		/// <summary>
		/// Uses the id as the title; for example, id "gems" yields price "5.00", currency "USD" and
		/// formatted price "5.00 USD".
		/// </summary>
		public static StoreProductDetails CreateFakeProductDetails(string productId)
		{
			string title = productId;
			string description = "Fake description for " + productId;
			string price = "5.00";
			string priceCurrencyCode = "USD";
			string formattedPrice = $"{price} {priceCurrencyCode}";

			StoreProductDetails storeProductDetails = new StoreProductDetails(productId, title, description, price, priceCurrencyCode, formattedPrice);
			return storeProductDetails;
		}

		/// <summary>
		/// Takes no input and always returns the same sale product id, reused as its title, priced
		/// "2.00" with formatted price "2.00 USD".
		/// </summary>
		public static StoreProductDetails CreateFakeSaleProductDetails()
		{
			string productId = "vendor_package_sale";
			string description = "Fake description for a sale product";
			string price = "2.00";
			string priceCurrencyCode = "USD";
			string formattedPrice = $"{price} {priceCurrencyCode}";

			StoreProductDetails storeProductDetails = new StoreProductDetails(productId, productId, description, price, priceCurrencyCode, formattedPrice);
			return storeProductDetails;
		}
	}

#pragma warning restore
}
