/*
 * Event with the fixed name Application_End and no properties.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{
  public class ApplicationEndEvent : AbstractCloudAnalyticsEvent
  {
    public ApplicationEndEvent() : base("Application_End") { }
  }
}
