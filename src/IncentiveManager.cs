/*
 * Wraps the ironSource rewarded-video agent. Initialize subscribes once to the SDK's static
 * events, and the private handlers turn them into this class's counters, flags and events.
 * PlayVideo sets IsPlayingVideo, which only the close or show-failure callback clears.
 * Per-placement caps live in a dictionary that only UpdateRemaningVideosToday writes, and the
 * ReachedXxx properties and VideosAvailable read it. The request, failure and completion counters
 * grow until ResetVideoAnalytics sets them to zero.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Managers.IncentiveManager;

/// <summary>
/// Rewarded videos through the ironSource SDK. The server tells how many videos each placement
/// has left today; a placement with none left has reached its cap.
/// </summary>
public class IncentiveManager : IIncentiveManager
{
    /// <summary>
    /// Holds only the placements the server has reported; a placement with no entry counts as not
    /// capped.
    /// </summary>
    private readonly Dictionary<RewardedVideoPlacementType, int> _remainingVideosToday = new Dictionary<RewardedVideoPlacementType, int>();
    private bool _isInitialized;

    public event Action<IronSourceError> RewardedVideoShowFailEvent;
    public event Action<bool> RewardedVideoClosed;
    public event Action<int, IronSourcePlacement> VideoWatchedCompletely;
    public event Action<bool> IsVideosAvailableChanged;

    public bool WasVideoAvilableInSession { get; set; }

    public bool IsVideosAvailable
    {
        get { return IronSource.Agent.isRewardedVideoAvailable(); }
    }

    public bool ReachedSpinBottleRVMaxCap { get { return ReachedCap(RewardedVideoPlacementType.Spin_Bottle); } }
    public bool ReachedMainscreenRVMaxCap { get { return ReachedCap(RewardedVideoPlacementType.Main_Screen); } }
    public bool ReachedOutOfSpinsRVMaxCap { get { return ReachedCap(RewardedVideoPlacementType.Out_Of_Spins); } }
    public bool ReachedDailyBonusRVMaxCap { get { return ReachedCap(RewardedVideoPlacementType.Daily_Bonus); } }
    public bool ReachedStealRVMaxCap { get { return ReachedCap(RewardedVideoPlacementType.Steal); } }

    public int VideosCompleted { get; private set; }
    public int VideoSpinAward { get; private set; }
    public bool IsPlayingVideo { get; private set; }
    public int VideoRequestFailures { get; private set; }
    public int VideosRequested { get; private set; }

    /// <summary>
    /// Reads the Main_Screen count only, and gives 0 before the server has sent one.
    /// </summary>
    public int VideosAvailable
    {
        get
        {
            int remaining;
            return _remainingVideosToday.TryGetValue(RewardedVideoPlacementType.Main_Screen, out remaining) ? remaining : 0;
        }
    }

    public void Initialize()
    {
        // The guard keeps a second call from subscribing the handlers again, which would run each
        // callback twice.
        if (_isInitialized)
        {
            return;
        }

        _isInitialized = true;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnAvailabilityChanged;
        IronSourceEvents.onRewardedVideoAdClosedEvent += OnVideoClosed;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnVideoRewarded;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnVideoShowFailed;
        // Seeds the session flag with the current availability. OnAvailabilityChanged can later
        // only raise it, while RegisterGameLoad and the public setter can also lower it.
        WasVideoAvilableInSession = IsVideosAvailable;
    }

    public void PlayVideo(string placement = null)
    {
        // The request is counted before the SDK call, so a video that fails to show appears in
        // both VideosRequested and VideoRequestFailures.
        VideosRequested++;
        IsPlayingVideo = true;
        IronSource.Agent.showRewardedVideo(placement);
    }

    public void ShowOfferWall(string triggerOrigin)
    {
        Debugger.Log("IncentiveManager: no offer wall to show for " + triggerOrigin, Debugger.LogLevelType.Warn);
    }

    public void UpdateRemaningVideosToday(int videosCount, RewardedVideoPlacementType placement = RewardedVideoPlacementType.Main_Screen)
    {
        // Overwrites any earlier count for the placement instead of adding to it.
        _remainingVideosToday[placement] = videosCount;
    }

    public void RegisterGameLoad()
    {
        WasVideoAvilableInSession = IsVideosAvailable;
    }

    public void ResetVideoAnalytics()
    {
        VideosRequested = 0;
        VideoRequestFailures = 0;
        VideosCompleted = 0;
    }

    private bool ReachedCap(RewardedVideoPlacementType placement)
    {
        int remaining;
        // Worked cases: no entry gives false, 3 gives false, and 0 or a negative count gives true.
        return _remainingVideosToday.TryGetValue(placement, out remaining) && remaining <= 0;
    }

    private void OnAvailabilityChanged(bool isAvailable)
    {
        // OR-ing keeps the flag true once any availability change in this session has reported a
        // video.
        WasVideoAvilableInSession |= isAvailable;
        IsVideosAvailableChanged?.Invoke(isAvailable);
    }

    private void OnVideoClosed()
    {
        IsPlayingVideo = false;
        RewardedVideoClosed?.Invoke(true);
    }

    private void OnVideoRewarded(IronSourcePlacement placement)
    {
        VideosCompleted++;
        // The amount comes from the SDK placement and stays as the last award until the next
        // rewarded callback.
        VideoSpinAward = placement.getRewardAmount();
        VideoWatchedCompletely?.Invoke(VideoSpinAward, placement);
    }

    private void OnVideoShowFailed(IronSourceError error)
    {
        IsPlayingVideo = false;
        VideoRequestFailures++;
        RewardedVideoShowFailEvent?.Invoke(error);
    }
}
