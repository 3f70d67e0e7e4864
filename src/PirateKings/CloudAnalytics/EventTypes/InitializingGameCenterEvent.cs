/*
 * Event with the fixed name Initializing_Game_Center and no properties.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{ 
  public class InitializingGameCenterEvent : AbstractCloudAnalyticsEvent
  {
    public InitializingGameCenterEvent() : base("Initializing_Game_Center") { }
  }
}
