using Assets.Scripts.Web_Service.ServerObjects;
using PirateKings.Framework.DataTypes.Store;
using PirateKings.GUI.Darkbackground;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using System.Collections.Generic;
using UnityEngine;

namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// Mutable promo popup configuration; the parameterless constructor leaves every field at its
    /// default, so unset textures are null and offsets are zero.
    /// </summary>
    public class PromoPopupData : PopupData
    {
        public PromoPopupData(){}

        /// If restricted display by serial number is used, this should be a positive 
        /// identifier denoting this VO's order in the sequence. If not used, leave at default value.
        public PromoPopupSerialNumberType PopupSerialNumber { get; set; }
        /// If this popup data was supposed to be triggered by nav button click, set this param to true
        public bool TriggeredByNavButton { get; set; }
        /// Optional, used to group multiple promotional popups together, for filtering, etc.
        public string PopupGroupType { get; set; }

        /// Copy of the popup's type identifier, mostly of use for designers so that they don't get lost
        /// in the same popup looking slightly differently.
        public PromotionalPopupType PopupType { get; set; }

        // if popup have simple iap button, then premiumItemType should be either simple_IAP or special_offer_bundle,
        // otherwise premiumItemType is none
        public InAppType PremiumItemType { get; set; }
        // /// If we want to use Dynamic IAP button instead of Simple IAP button.
        // /// NOTE1: If IAP button will be created by creative team, should be "false"
        // /// NOTE2: For SuperPack/Biggest Ever, if dynamic is used, should be "true"
        public bool UseDynamicIapButton { get; set; }
        // /// For SuperPack/Biggest Ever, the discount should be shown on button if dynamic is used
        public bool ShowDiscountAmount { get; set; }
        // /// For SuperPack/Biggest Ever, both old & new must show on button if dynamic is used.
        public bool ShowOldPrice { get; set; }
        // /// Content of the popup (25% off + Take it now) 
        public Texture2D ContentImageTexture { get; set; }
        // /// Button of the popup that triggers the url (Learn to play)
        public Texture2D ButtonImageTexture { get; set; }

        // /// If this is associated with a premium (ie. directly, non-consumable) product instead of a speciality product itself, find it here.
        public string PremiumItemId { get; set; }

        /// <summary>
        /// Colour kept as a hex string; parsing and fallback happen outside this class.
        /// </summary>
        public string DefaultButtonColorHex { get; set; }

        public string DiscountColorHex { get; set; }

        // /// Offset in pixels for close button if positioned from top right corner
        public float CloseButtonOffsetX { get; set; }
        // /// Offset in pixels for close button if positioned from top right corner
        public float CloseButtonOffsetY { get; set; }
        // /// Offset in pixels for button container if positioned from center
        public float ButtonOffsetX { get; set; }
        // /// Offset in pixels for button container if positioned from center
        public float ButtonOffsetY { get; set; }
        // /// Offset in pixels for content image if positioned from center
        public float ContentImageCenterOffsetX { get; set; }
        // /// Offset in pixels for contenet image if positioned from center
        public float ContentImageCenterOffsetY { get; set; }

        /// <summary>
        /// Free-form extra data with no format enforced here.
        /// </summary>
        public string ExtraData { get; set; }

        /// <summary>
        /// Carried so the promotion id can be sent back unchanged.
        /// </summary>
        public string PromotionId { get; set; }

        /// <summary>
        /// Platform-specific restriction strings, stored raw and unparsed.
        /// </summary>
        public string AppleIapItemIdsRestriction { get; set; }

        public string GoogleIapItemIdsRestriction { get; set; }
        
        // /// If this pop is about specialty items bundled together as one, find them here.
        public List<BundleItem> BundleItems { get; set; }

        // /// If this popup is about specialty cards, find them here.
        public CardIndicatorData CardData { get; set; }

        /// <summary>
        /// Records which price tier was shown for bundle popups; zero when unset.
        /// </summary>
        public int PromoPopupBundlePriceTier { get; set; }

        // Used to indicate that this pop is a one time offer used for a special scenario, like mystery box.
        public bool IsOneTimeOffer { get; set; }
    }
}
