/*
 * Implements IAppsFlyerProvider with members that do nothing, letting callers use the interface
 * unchanged when the configuration selects the disabled provider.
 */
using System;
using System.Collections.Generic;

namespace MideRel.Appsflyer.ConversionDataProvider
{
    public class DisabledAppsflyerProvider : IAppsFlyerProvider
    {
        public DisabledAppsflyerProvider()
        {

        }

        #region IAppsFlyerProvider Implementation

        /// <summary>
        /// Declared to satisfy the interface but never raised in this class, so subscribers receive
        /// no conversion data.
        /// </summary>
        public event Action<AppsflyerConversionData> ResponseReceived;

        public void Register(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks) { }

        public void Unregister(AppsFlyerTrackerCallbacks appsflyerTrackerCallbacks) { }

        /// <summary>
        /// Callers must handle a null id.
        /// </summary>
        public string GetAppsFlyerId() { return null; }

        public void RequestConversionData() { }

        public void TrackRichEvent(string eventName, Dictionary<string, string> eventData) { }

        public void TrackEvent(string eventName, string eventValue) { }

        #endregion
    }
}
