/*
 * Upsale popup data holding a premium item, the upsale product and the original product, each set
 * once by the constructor because their setters are private.
 */
namespace PirateKings.Framework.DataTypes
{
    public class UpsalePopupData : PopupData
    {
        public UpsalePopupData(PremiumItem upsaleItem, ShopProduct upsaleProduct, ShopProduct originalProduct)
        {
            UpsaleProduct = upsaleProduct;
            OriginalProduct = originalProduct;
            UpsaleItem = upsaleItem;
        }

        public ShopProduct UpsaleProduct { get; private set; }

        public ShopProduct OriginalProduct { get; private set; }

        public PremiumItem UpsaleItem { get; private set; }
    }
}
