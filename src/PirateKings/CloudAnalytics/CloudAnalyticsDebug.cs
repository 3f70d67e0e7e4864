/*
 * Debug analytics sink that deliberately crashes through Crashlytics when an event's name matches
 * a configured name, and otherwise forwards the event normally.
 */
using System;
using Fabric.Crashlytics;


namespace PirateKings.CloudAnalytics
{
  public class CloudAnalyticsDebug : CloudAnalytics
  {
    public override void SendEvent(AbstractCloudAnalyticsEvent eventToLog)
    {
      if (eventToLog.Name.Equals(SaveManager.CloudAnalyticsEventNameToCrash, StringComparison.InvariantCultureIgnoreCase))
      {
        // The name is cleared before crashing, so the same name no longer matches afterwards.
        SaveManager.CloudAnalyticsEventNameToCrash = string.Empty;
        Crashlytics.Crash();
      }
      else
        base.SendEvent(eventToLog);
    }
  }
}
