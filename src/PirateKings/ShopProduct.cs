namespace PirateKings
{
    /// <summary>
    /// A product as the store lists it; ID is the store's (external) product ID.
    /// </summary>
    public class ShopProduct
    {
        public ShopProduct(string id, string formattedPrice, string currencyCode)
        {
            ID = id;
            FormattedPrice = formattedPrice;
            CurrencyCode = currencyCode;
        }

        public string ID { get; private set; }
        public string FormattedPrice { get; private set; }
        public string CurrencyCode { get; private set; }
    }
}
