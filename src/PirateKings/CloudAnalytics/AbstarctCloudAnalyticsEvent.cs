/*
 * Base for analytics events; the name is set once by the derived constructor and cannot change
 * afterwards.
 */
namespace PirateKings.CloudAnalytics
{
    public abstract class AbstarctCloudAnalyticsEvent
    {
        protected AbstarctCloudAnalyticsEvent(string eventName)
        {
            Name = eventName;
        }

        public string Name
        {
            get;
            private set;
        }
    }
}
