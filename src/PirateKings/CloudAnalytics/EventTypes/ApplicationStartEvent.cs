/*
 * Event with the fixed name Application_Start and no properties.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{
  public class ApplicationStartEvent : AbstractCloudAnalyticsEvent
  {
    public ApplicationStartEvent() : base("Application_Start") { }
  }
}
