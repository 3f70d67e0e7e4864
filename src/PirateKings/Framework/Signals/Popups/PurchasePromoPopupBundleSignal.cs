/*
 * Dispatch passes no arguments, so the package id, bundle items, one-time flag and collectible
 * pack sit on the signal object itself and are visible only through a reference to that instance.
 */
using PirateKings.Framework.DataTypes.Store;
using PirateKings.Web_Service.ServerObjects.DataObjects;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace PirateKings.Framework.Signals.Popups
{
    public class PurchasePromoPopupBundleSignal : Signal
    {
        public PurchasePromoPopupBundleSignal()
        {
        }

        public string PremiumPackageId { get; set; }
        /// <summary>
        /// The list is stored by reference and stays null until it is assigned.
        /// </summary>
        public List<BundleItem> BundleItems { get; set; }
        public bool IsOneTimeOffer { get; set; }
        public CardIndicatorData CollectiblePack { get; set; }
    }
}
