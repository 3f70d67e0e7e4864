/*
 * Declares a manager that exposes an identifier and its initialization state, sends
 * conversion-data requests, hands received data to a callback, and tracks events.
 */
using System;
using System.Collections.Generic;

namespace MideRel.Appsflyer
{
    public interface IAppsflyerManager
    {
        string AppsflyerId { get; }
        bool IsInitialized { get; }

        void Initialize();
        void SendConversionDataRequest();
        void ProcessConversionData(Action<AppsflyerConversionData> callback);

        void TrackRichEvent(string eventName, Dictionary<string, string> eventData = null);
        void TrackEvent(string eventName, string eventValue);
    }
}
