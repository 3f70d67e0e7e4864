/*
 * Event with the fixed name Loading_main_scene and no properties.
 */
namespace PirateKings.CloudAnalytics.EventTypes
{
  public class LoadingMainSceneEvent : AbstractCloudAnalyticsEvent
  {
    public LoadingMainSceneEvent() : base("Loading_main_scene") { }
  }
}
