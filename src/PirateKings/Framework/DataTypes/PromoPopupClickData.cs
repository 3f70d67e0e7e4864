using Assets.Scripts.Web_Service.ServerObjects;
using PirateKings.Framework.DataTypes.Store;
using PirateKings.GUI.Darkbackground;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using System.Collections.Generic;
using UnityEngine;

namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// Mutable record of a promo popup click, mirroring many PromoPopupData fields so a click can
    /// be reported without the popup itself.
    /// </summary>
    public class PromoPopupClickData
    {

        public PromoPopupClickData() { }

        /// If restricted display by serial number is used, this should be a positive 
        /// identifier denoting this VO's order in the sequence. If not used, leave at default value.
        public PromoPopupSerialNumberType PopupSerialNumber { get; set; }
        // /// Optional, used to group multiple promotional popups together, for filtering, etc.
        public string PopupGroupType { get; set; }

        // /// Copy of the popup's type identifier, mostly of use for designers so that they don't get lost
        // /// in the same popup looking slightly differently.
        public PromotionalPopupType PopupType { get; set; }

        // /// If this is associated with a premium (ie. directly, non-consumable) product instead of a speciality product itself, find it here.
        public string PremiumItemId { get; set; }

        // /// If this pop is about specialty items bundled together as one, find them here.
        public List<BundleItem> BundleItems { get; set; }

        // /// If this pop is about card indicator items,find them here.
        public CardIndicatorData CardData { get; set; }

        // /// Used to indicate that this pop is a one time offer used for a special scenario, like mystery box.
        public bool IsOneTimeOffer { get; set; }

        // /// Used to track which price prefab was shown for bundles promo popup.
        public int PromoPopupBundlePriceTier { get; set; }

        // /// Used to attach extra data, for examples: empty gallon events, points shop items.
        public string ExtraData { get; set; }

        // /// Used to track and send back promotion id to server.
        public string PromotionId { get; set; }

        /// <summary>
        /// Set only through the property; no constructor assigns it, so it defaults to the enum's
        /// zero value.
        /// </summary>
        public InAppType PremiumItemType { get; set; }
        /// <summary>
        /// Store restrictions are held per platform as raw strings with no parsing here.
        /// </summary>
        public string AppleIapItemIdsRestriction { get; set; }
        public string GoogleIapItemIdsRestriction { get; set; }
        /// <summary>
        /// Float timestamp; its time base is whatever the setter uses.
        /// </summary>
        public float ShownAtTime { get; set; }
        /// <summary>
        /// Records how the popup was dispatched; defaults to the enum's zero value if never set.
        /// </summary>
        public PromoPopupDispatchMethod DispatchMethod { get; set; }
    }
}
