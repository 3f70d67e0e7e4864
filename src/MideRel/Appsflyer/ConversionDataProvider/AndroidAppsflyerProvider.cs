/*
 * Adapts the provider interface to the static AppsFlyer SDK. The constructor configures and starts
 * the SDK, and Register hooks up the tracker callbacks object. That object's success and failure
 * events come back out as ResponseReceived, each carrying one AppsflyerConversionData.
 */
using System;
using System.Collections.Generic;

namespace MideRel.Appsflyer.ConversionDataProvider
{
    /// <summary>
    /// Talks to the AppsFlyer SDK; conversion data arrives through the registered tracker
    /// callbacks object.
    /// </summary>
    public class AndroidAppsflyerProvider : IAppsFlyerProvider
    {
        private AppsFlyerTrackerCallbacks _callbacks;

        public AndroidAppsflyerProvider(bool isDebug, string appId, string developerKey)
        {
            AppsFlyer.setIsDebug(isDebug);
            AppsFlyer.setAppID(appId);
            // The SDK gets the callbacks type's name here and again in loadConversionData, so both
            // calls address the same receiver.
            AppsFlyer.init(developerKey, typeof(AppsFlyerTrackerCallbacks).Name);
        }

        public event Action<AppsflyerConversionData> ResponseReceived;

        public void Register(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks)
        {
            _callbacks = appsflyerTrackerCallbacks;
            // Registering the same object twice adds each handler twice, so every response is then
            // raised twice.
            _callbacks.ConversionDataReceived += OnConversionDataReceived;
            _callbacks.ConversionDataFailed += OnConversionDataFailed;
        }

        public void Unregister(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks)
        {
            appsflyerTrackerCallbacks.ConversionDataReceived -= OnConversionDataReceived;
            appsflyerTrackerCallbacks.ConversionDataFailed -= OnConversionDataFailed;
            // Handlers are removed from whatever object is passed, but the stored reference is
            // cleared only when it is that same object.
            if (_callbacks == appsflyerTrackerCallbacks)
            {
                _callbacks = null;
            }
        }

        public string GetAppsFlyerId()
        {
            return AppsFlyer.getAppsFlyerId();
        }

        public void RequestConversionData()
        {
            AppsFlyer.loadConversionData(typeof(AppsFlyerTrackerCallbacks).Name);
        }

        public void TrackRichEvent(string eventName, Dictionary<string, string> eventData = null)
        {
            AppsFlyer.trackRichEvent(eventName, eventData ?? new Dictionary<string, string>());
        }

        public void TrackEvent(string eventName, string eventValue)
        {
            // Sends a one-entry rich event keyed by the event name; TrackEvent("level", "5") sends
            // "level" with {"level": "5"}.
            AppsFlyer.trackRichEvent(eventName, new Dictionary<string, string> { { eventName, eventValue } });
        }

        private void OnConversionDataReceived(string conversionData)
        {
            // Exactly one of data and error is set: data with a null error on success, and null
            // data with the message on failure.
            ResponseReceived?.Invoke(new AppsflyerConversionData(conversionData, null));
        }

        private void OnConversionDataFailed(string error)
        {
            ResponseReceived?.Invoke(new AppsflyerConversionData(null, error));
        }
    }
}
