/*
 * Shows a new-gifts marker on the gifting navigation indicator and opens the gifting view when it
 * is tapped. On registration it subscribes to the manager's observable HasNewGifts flag. It also
 * applies the flag's current value directly, treating a missing value as false. A tap writes a
 * trace entry, dispatches the open signal with the indicator's trigger name and records the
 * nav-button trigger for analytics. OnRemove detaches the click handler and disposes the flag
 * subscription.
 */
using System;
using MideRel;
using PirateKings.Framework.Signals.Gifting;
using PirateKings.Framework.Views.Gifting;
using PirateKings.Managers.Gifting;
using UniRx;
using UnityEngine;

namespace PirateKings.Framework.Mediators.Gifting
{
    public class GiftingIndicatorMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public IGiftingManager GiftingManager { get; set; }

        [Inject]
        public OpenGiftingViewSignal OpenGiftingViewSignal { get; set; }

        [Inject]
        public GiftingIndicatorView View { get; set; }

        private const string ANALYTICS_TRIGGER_NAME = "GiftingIndicator";

        /// <summary>
        /// Handle from subscribing to HasNewGifts. It is disposed in OnRemove to stop updates
        /// reaching this view.
        /// </summary>
        private IDisposable _hasNewSubscription;

        public GiftingIndicatorMediator()
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
            SubscribeToViewEvents();
            SubscribeToGiftingEvents();
            SetInitialState();
        }

        private void SetInitialState()
        {
            var flag = GiftingManager.HasNewGifts;
            // The flag is treated as true only when it has a value and that value is true, so an
            // unset flag hides the marker.
            var hasNewGifts = flag.HasValue && flag.Value;
            OnHasNewGiftsChanged(hasNewGifts);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            UnsubscribeFromViewEvents();
            UnsubscribeFromGiftingEvents();
        }

        private void SubscribeToViewEvents()
        {
            View.Clicked -= OnIndicatorClicked;
            View.Clicked += OnIndicatorClicked;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.Clicked -= OnIndicatorClicked;
        }

        private void SubscribeToGiftingEvents()
        {
            _hasNewSubscription =
                GiftingManager.HasNewGifts.Subscribe(btn => OnHasNewGiftsChanged(btn));
        }

        private void UnsubscribeFromGiftingEvents()
        {
            // Null if the subscription never happened, so disposal is skipped in that case.
            if (_hasNewSubscription != null)
            {
                _hasNewSubscription.Dispose();
            }
        }

        private void OnHasNewGiftsChanged(bool hasNewGifts)
        {
            View.SetHasNewGifts(hasNewGifts);
        }

        private void OnIndicatorClicked()
        {
            TraceLogGiftingClicked();
            // The constant is the signal's argument and identifies this indicator as the trigger
            // for opening the gifting view.
            OpenGiftingViewSignal.Dispatch(ANALYTICS_TRIGGER_NAME);
            AnalyticsManager.GiftOpenTrigger = Managers.Analytics.GiftOpenTriggerType.NavButtonGift;
        }

        private static void TraceLogGiftingClicked()
        {
            JellyServiceLocator.TraceLogManager.WriteEntry("Gifting nav button clicked", "Main");
        }
    }
}
