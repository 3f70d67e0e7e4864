/*
 * Plays rewarded videos and shows the offer wall, raises events on failure, close, full watch and
 * availability change, and exposes per-placement cap flags with request and completion counters.
 */
using TraceUtils;
using System;
using strange.extensions.signal.impl;

namespace PirateKings.Managers.IncentiveManager
{
    public interface IIncentiveManager
    {
        event Action<IronSourceError> RewardedVideoShowFailEvent;
        event Action<bool> RewardedVideoClosed;
        event Action<int, IronSourcePlacement> VideoWatchedCompletely;
        event Action<bool> IsVideosAvailableChanged;
        /// <summary>
        /// Unlike the other properties, it also has a setter, so callers can change it.
        /// </summary>
        bool WasVideoAvilableInSession { get; set; }
        bool IsVideosAvailable { get; }
        bool ReachedSpinBottleRVMaxCap { get; }
        bool ReachedMainscreenRVMaxCap { get; }
        bool ReachedOutOfSpinsRVMaxCap { get; }
        bool ReachedDailyBonusRVMaxCap { get; }
        bool ReachedStealRVMaxCap { get; }
        int VideosCompleted { get; }
        int VideoSpinAward { get; }
        bool IsPlayingVideo { get; }
        int VideoRequestFailures { get; }
        int VideosRequested { get; }
        int VideosAvailable { get; }

        void PlayVideo(string placement = null);
        void ShowOfferWall(string triggerOrigin);
        /// <summary>
        /// Without a placement argument, the count is applied to Main_Screen.
        /// </summary>
        void UpdateRemaningVideosToday(int videosCount, RewardedVideoPlacementType placement = RewardedVideoPlacementType.Main_Screen);
        void RegisterGameLoad();
        void Initialize();
        void ResetVideoAnalytics();
    }
}
