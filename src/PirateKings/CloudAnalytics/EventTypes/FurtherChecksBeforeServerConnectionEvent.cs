/*
 * Event with the fixed name Further_checks_before_server_connection and no properties.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{
  public class FurtherChecksBeforeServerConnectionEvent : AbstractCloudAnalyticsEvent
  {
    public FurtherChecksBeforeServerConnectionEvent() : base("Further_checks_before_server_connection") { }
  }
}
