/*
 * Event with the fixed name Game_loaded and no properties.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{
  public class GameLoadedEvent : AbstractCloudAnalyticsEvent
  {
    public GameLoadedEvent() : base("Game_loaded") { }
  }
}
