/*
 * Premium store effects. Cash and spin animations return IEnumerator for use as Unity coroutines.
 * The special offer animation takes bundle items with an optional card indicator and end callback,
 * and three events mark its start, chest opening and end.
 */
namespace PirateKings.FX
{
    using System;
    using System.Collections;
	using System.Collections.Generic;
	using PirateKings.Framework.DataTypes.Store;
    using PirateKings.Web_Service.ServerObjects.DataObjects;

    public interface IPremiumStoreFxManager
    {
        event Action SpecialOfferAnimationStart;
        event Action SpecialOfferChestOpen;
        event Action SpecialOfferAnimationEnd;

        IEnumerator PlayCashAnimation();

        IEnumerator PlaySpinAnimation();

        void PlaySpecialOfferAnimation(IList<BundleItem> bundleItems, CardIndicatorData cardData = null, Action endCallback = null);

        bool IsPlaying { get; }
    } 
}
