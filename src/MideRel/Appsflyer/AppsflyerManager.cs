/*
 * Builds an attribution provider from configuration on first use and forwards calls to it. Every
 * public method runs Initialize first, which looks up the app id, asks the AppsFlyer configuration
 * for a provider, subscribes to its responses and registers the injected tracker callbacks.
 * Callers of ProcessConversionData wait in one multicast delegate that the next response empties.
 */
using System;
using System.Collections.Generic;
using MideRel.Appsflyer.Configuration;
using MideRel.Appsflyer.ConversionDataProvider;
using MideRel.Configuration.BuiltIn;
using MideRel.Configuration.Interfaces;
using MideRel.Extensions;

namespace MideRel.Appsflyer
{
    /// <summary>
    /// Attribution over the provider that the deployment's AppsFlyer settings give; it starts on
    /// first use. The conversion data goes to every caller waiting for it when it arrives.
    /// </summary>
    public class AppsflyerManager : IAppsflyerManager
    {
        private IAppsFlyerProvider _provider;
        private Action<AppsflyerConversionData> _waiting;

        [Inject] public IConfigurationManager ConfigurationManager { get; set; }
        [Inject] public AppsFlyerTrackerCallbacks TrackerCallbacks { get; set; }

        public string AppsflyerId
        {
            // Null until a provider exists; reading it does not start initialization.
            get { return IsInitialized ? _provider.GetAppsFlyerId() : null; }
        }

        public bool IsInitialized
        {
            get { return _provider != null; }
        }

        public void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }

            string appId = ConfigurationManager.GetConfiguration<BuildConfiguration>().AppsFlyerId;
            _provider = ConfigurationManager.GetConfiguration<AppsflyerConfiguration>().GetAppsFlyerProvider(appId);
            // Subscribing before Register means a response raised during registration still
            // reaches this manager.
            _provider.ResponseReceived += OnResponseReceived;
            _provider.Register(TrackerCallbacks);
        }

        public void SendConversionDataRequest()
        {
            Initialize();
            _provider.RequestConversionData();
        }

        public void ProcessConversionData(Action<AppsflyerConversionData> callback)
        {
            // Adding the callback before the request lets a response that arrives during the
            // request still find it; each call also sends a request of its own.
            _waiting += callback;
            SendConversionDataRequest();
        }

        public void TrackRichEvent(string eventName, Dictionary<string, string> eventData = null)
        {
            Initialize();
            _provider.TrackRichEvent(eventName, eventData);
        }

        public void TrackEvent(string eventName, string eventValue)
        {
            Initialize();
            _provider.TrackEvent(eventName, eventValue);
        }

        private void OnResponseReceived(AppsflyerConversionData data)
        {
            // The queue is taken and cleared before invoking, so each callback runs for one
            // response only, and a callback that queues itself again waits for the next one.
            Action<AppsflyerConversionData> waiting = _waiting;
            _waiting = null;
            waiting.SafeInvoke(data);
        }
    }
}
