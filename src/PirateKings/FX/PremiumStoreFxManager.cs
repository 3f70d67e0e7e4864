/*
 * Plays store purchase effects by firing animator triggers and waiting out each clip. The cash and
 * spin animations are returned as coroutines for the caller to run. The special offer is started
 * here as a coroutine that raises its start event, plays the offer clip, raises chest-open, plays
 * the chest clip, then raises its end event and calls the callback. IsPlaying marks a clip in
 * progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.DataTypes.Store;
using UnityEngine;

namespace PirateKings.FX
{
    /// <summary>
    /// The store's purchase effects: cash and spins flying in, and the special offer's chest that
    /// opens on the bundle's items.
    /// </summary>
    public class PremiumStoreFxManager : MonoBehaviour, IPremiumStoreFxManager
    {
        private const string CASH_TRIGGER_NAME = "cash";
        private const string SPINS_TRIGGER_NAME = "spins";
        private const string SPECIAL_OFFER_TRIGGER_NAME = "special_offer";
        private const string CHEST_OPEN_TRIGGER_NAME = "chest_open";

        [SerializeField] private Animator _animator;

        public event Action SpecialOfferAnimationStart;
        public event Action SpecialOfferChestOpen;
        public event Action SpecialOfferAnimationEnd;

        /// <summary>
        /// This is set by every PlayAnimation, so when animations overlap the first one to finish
        /// clears it.
        /// </summary>
        public bool IsPlaying { get; private set; }

        public IEnumerator PlayCashAnimation()
        {
            return PlayAnimation(CASH_TRIGGER_NAME);
        }

        public IEnumerator PlaySpinAnimation()
        {
            return PlayAnimation(SPINS_TRIGGER_NAME);
        }

        /// <summary>
        /// Returns at once; endCallback runs only after the chest animation has ended.
        /// </summary>
        public void PlaySpecialOfferAnimation(IList<BundleItem> bundleItems, CardIndicatorData cardData = null, Action endCallback = null)
        {
            StartCoroutine(PlaySpecialOffer(endCallback));
        }

        private IEnumerator PlaySpecialOffer(Action endCallback)
        {
            SpecialOfferAnimationStart.SafeInvoke();
            yield return PlayAnimation(SPECIAL_OFFER_TRIGGER_NAME);
            SpecialOfferChestOpen.SafeInvoke();
            yield return PlayAnimation(CHEST_OPEN_TRIGGER_NAME);
            SpecialOfferAnimationEnd.SafeInvoke();
            endCallback.SafeInvoke();
        }

        private IEnumerator PlayAnimation(string triggerName)
        {
            IsPlaying = true;
            // When TrySetTrigger from the project's extensions returns false, there is no wait and
            // IsPlaying clears at once.
            if (_animator.TrySetTrigger(triggerName))
            {
                // One frame is yielded so the animator has entered the triggered state before its
                // length is read from layer 0.
                yield return null;
                yield return new WaitForSeconds(_animator.GetCurrentAnimatorStateInfo(0).length);
            }

            IsPlaying = false;
        }
    }
}
