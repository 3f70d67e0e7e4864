/*
 * Each Report method raises the event of the same name through SafeInvoke, so senders and
 * listeners share only this bus. GiftClaimed carries the gift and whether its claim succeeded; the
 * other three events carry no data.
 */
using System;
using MideRel.Extensions;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Game.Events
{
    public class GiftingEventBus : IGiftingEventBus
    {
        public event Action<GiftData, bool> GiftClaimed;
        public event Action AttempToClaimForthShield;
        public event Action GiftsSentAndShouldGoToClaimScreen;
        public event Action GiftsScreenClosed;

        public void ReportGiftClaimed(GiftData gift, bool success)
        {
            GiftClaimed.SafeInvoke(gift, success);
        }

        public void ReportAttempToClaimForthShield()
        {
            AttempToClaimForthShield.SafeInvoke();
        }

        public void ReportGiftsSentAndShouldGoToClaimScreen()
        {
            GiftsSentAndShouldGoToClaimScreen.SafeInvoke();
        }

        public void ReportGiftsScreenClosed()
        {
            GiftsScreenClosed.SafeInvoke();
        }
    }
}
