/*
 * Each event is raised by the Report method of the same name. GiftClaimed's bool tells listeners
 * whether the claim of that gift succeeded; the other events carry no data.
 */
using System;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Game.Events
{
    /// <summary>
    /// Reports between the gifting manager and the gifting screens.
    /// </summary>
    public interface IGiftingEventBus
    {
        event Action<GiftData, bool> GiftClaimed;
        event Action AttempToClaimForthShield;
        event Action GiftsSentAndShouldGoToClaimScreen;
        event Action GiftsScreenClosed;

        void ReportGiftClaimed(GiftData gift, bool success);
        void ReportAttempToClaimForthShield();
        void ReportGiftsSentAndShouldGoToClaimScreen();
        void ReportGiftsScreenClosed();
    }
}
