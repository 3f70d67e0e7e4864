using System;
using System.Collections.Generic;
using PirateKings.Managers.Analytics;

/// <summary>
/// Base of the analytics senders: initialization and data syncs are optional, the rest each
/// sender forwards to its own service.
/// </summary>
public abstract class AbstarctAnalyticsSender : IAnalyticsSender
{
    public virtual void Init(object initializationParams)
    {
    }

    public virtual void OnDataSyncRequested(IAnalyticsSyncRequest request)
    {
    }

    public abstract void OnPlayerTransaction(DateTime time, float price);
    public abstract void OnPlayerDataChange(AnalyticsManager.PlayerDataAction action, Dictionary<string, object> parameters);
    public abstract void OnStopTimedEvent(string eventId, Dictionary<string, object> parameters);
    public abstract void OnEvent(string eventId, bool isTimed, Dictionary<string, object> parameters);
}
