using System;
using System.Collections.Generic;
using MideRel.Logs;

namespace MideRel.Appsflyer.ConversionDataProvider
{
    /// <summary>
    /// Stands in for the SDK in test builds: events are only logged, and each conversion data
    /// request is answered at once with empty data (no attribution).
    /// </summary>
    public class MockAppsflyerProvider : IAppsFlyerProvider
    {
        public event Action<AppsflyerConversionData> ResponseReceived;

        public void Register(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks) { }

        public void Unregister(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks) { }

        public string GetAppsFlyerId()
        {
            return null;
        }

        public void RequestConversionData()
        {
            ResponseReceived?.Invoke(new AppsflyerConversionData("{}", null));
        }

        public void TrackRichEvent(string eventName, Dictionary<string, string> eventData = null)
        {
            JellyLog.Log("MockAppsflyerProvider: {0} ({1} values)", LogLevelType.Log, eventName, eventData == null ? 0 : eventData.Count);
        }

        public void TrackEvent(string eventName, string eventValue)
        {
            JellyLog.Log("MockAppsflyerProvider: {0} = {1}", LogLevelType.Log, eventName, eventValue);
        }
    }
}
