/*
 * Base for analytics events: each subclass passes a fixed event name and may attach named
 * properties that callers read back through Properties.
 */
using System.Collections.Generic;


namespace PirateKings.CloudAnalytics
{
  public abstract class AbstractCloudAnalyticsEvent
  {
    public string Name { get; private set; }
    public IDictionary<string, object> Properties { get; private set; }

    protected AbstractCloudAnalyticsEvent(string eventName)
    {
      Properties = new Dictionary<string, object>();
      Name = eventName;
    }

    protected void AddProperty(string name, object value)
    {
      // The indexer overwrites any earlier value for a repeated name instead of throwing.
      Properties[name] = value;
    }
  }
}
