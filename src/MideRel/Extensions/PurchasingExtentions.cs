/*
 * Formats Unity IAP Product, ProductDefinition and ProductMetadata objects as one-line diagnostic
 * strings. The Product formatter nests the other two. Each returns an empty string for null input,
 * so a missing definition or metadata appears as an empty field and does not throw.
 */
using UnityEngine.Purchasing;

namespace MideRel.Extensions
{
    public static class PurchasingExtentions
    {
        public static string ToStringExt(this Product product)
        {
            if (product == null)
            {
                return string.Empty;
            }

            // string.Format prints a null argument such as a missing transactionID as empty text.
            string str = string.Format("product :: definition: {0}, metadata: {1}, availableToPurchase: {2}, transactionID: {3}, hasReceipt: {4}"
                , product.definition.ToStringExt()
                , product.metadata.ToStringExt()
                , product.availableToPurchase
                , product.transactionID
                , product.hasReceipt);
            
            return str;
        }

        public static string ToStringExt(this ProductDefinition productDefinition)
        {
            if (productDefinition == null)
            {
                return string.Empty;
            }

            // The type enum is printed by its member name through string.Format.
            string str = string.Format("productDefinition :: id: {0}, storeSpecificId: {1}, type: {2}, enabled: {3}"
                , productDefinition.id
                , productDefinition.storeSpecificId
                , productDefinition.type
                , productDefinition.enabled);
            
            return str;
        }

        public static string ToStringExt(this ProductMetadata productMetadata)
        {
            if (productMetadata == null)
            {
                return string.Empty;
            }

            // No format provider is passed, so localizedPrice is formatted with the current
            // culture's decimal separator.
            string str = string.Format("productMetadata :: localizedPriceString: {0}, localizedTitle: {1}, localizedDescription: {2}, isoCurrencyCode: {3}, localizedPrice: {4}"
                , productMetadata.localizedPriceString
                , productMetadata.localizedTitle
                , productMetadata.localizedDescription
                , productMetadata.isoCurrencyCode
                , productMetadata.localizedPrice);
            
            return str;
        }
    }
}
