// Stand-in for the IronSource ads SDK (not the SDK): no ad is ever available; showing one reports a show failure through IronSourceEvents.
using System;
using StandIn.Sdks;

public class IronSourceError
{
    private readonly int _code;
    private readonly string _description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        _code = errorCode;
        _description = errorDescription;
    }

    public int getCode()
    {
        return _code;
    }

    public int getErrorCode()
    {
        return _code;
    }

    public string getDescription()
    {
        return _description;
    }

    public override string ToString()
    {
        return _code + " : " + _description;
    }
}

public class IronSourcePlacement
{
    private readonly string _placementName;
    private readonly string _rewardName;
    private readonly int _rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        _placementName = placementName;
        _rewardName = rewardName;
        _rewardAmount = rewardAmount;
    }

    public string getPlacementName()
    {
        return _placementName;
    }

    public string getRewardName()
    {
        return _rewardName;
    }

    public int getRewardAmount()
    {
        return _rewardAmount;
    }
}

public static class IronSourceEvents
{
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void RaiseShowFailed(IronSourceError error)
    {
        onRewardedVideoAdShowFailedEvent?.Invoke(error);
    }
}

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    public void init(string appKey)
    {
        SdkLog.Call("IronSource", "init " + appKey);
    }

    /// <summary>
    /// The ad units are ignored; the real SDK initializes only the listed units.
    /// </summary>
    public void init(string appKey, params string[] adUnits)
    {
        SdkLog.Call("IronSource", "init " + appKey);
    }

    public void setUserId(string userId)
    {
        SdkLog.Call("IronSource", "user " + userId);
    }

    public void validateIntegration()
    {
        SdkLog.Call("IronSource", "validateIntegration");
    }

    /// <summary>
    /// Both do nothing in this stub, while the real SDK passes the setting and the app's pause
    /// state to its native layer.
    /// </summary>
    public void shouldTrackNetworkState(bool track)
    {
    }

    public void onApplicationPause(bool isPaused)
    {
    }

    public bool isRewardedVideoAvailable()
    {
        return false;
    }

    /// <summary>
    /// Always false in this stub, unlike the real SDK, which reports a placement's configured cap.
    /// </summary>
    public bool isRewardedVideoPlacementCapped(string placementName)
    {
        return false;
    }

    /// <summary>
    /// Always null in this stub, while the real SDK returns the reward name and amount of a
    /// configured placement.
    /// </summary>
    public IronSourcePlacement getPlacementInfo(string placementName)
    {
        return null;
    }

    public void showRewardedVideo()
    {
        showRewardedVideo(null);
    }

    public void showRewardedVideo(string placementName)
    {
        SdkLog.Call("IronSource", "showRewardedVideo " + placementName + ": no ad available");
        IronSourceEvents.RaiseShowFailed(new IronSourceError(509, "No ads to show (stand-in)"));
    }
}
