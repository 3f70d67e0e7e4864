/*
 * Event with the fixed name Initialize_Tracking_Manager and no properties.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{
  public class InitializeTrackingManagerEvent : AbstractCloudAnalyticsEvent
  {
    public InitializeTrackingManagerEvent() : base("Initialize_Tracking_Manager") { }
  }
}
