/*
 * Declares a provider that registers callback objects, requests conversion data and tracks events.
 * Since RequestConversionData returns nothing, the results reach subscribers through
 * ResponseReceived.
 */
using System;

namespace MideRel.Appsflyer.ConversionDataProvider
{
    public interface IAppsFlyerProvider
    {
        event Action<AppsflyerConversionData> ResponseReceived;
        
        void Register(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks);
        void Unregister(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks);

        string GetAppsFlyerId();

        void RequestConversionData();

        /// <summary>
        /// eventData defaults to null, so a caller may send only the event name.
        /// </summary>
        void TrackRichEvent(string eventName, System.Collections.Generic.Dictionary<string, string> eventData = null);
        void TrackEvent(string eventName, string eventValue);
    }
}
