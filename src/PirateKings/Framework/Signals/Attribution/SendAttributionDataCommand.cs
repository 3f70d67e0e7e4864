/*
 * Requests attribution conversion data from the AppsFlyer manager and reports it to analytics.
 * Execute retains the command until the callback runs. The callback first stores the AppsFlyer id
 * as an analytics super property. On error it logs to the debugger and Crashlytics and fails;
 * otherwise it logs the raw conversion data as player attribution and releases.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using MideRel.Appsflyer;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Signals.Attribution
{
    public class SendAttributionDataCommand : Command
    {
        [Inject]
        public IAppsflyerManager AppsFlyer { get; set; }

        public SendAttributionDataCommand()
        {
        }

        public override void Execute()
        {
            Retain();
            // The command stays alive until ProcessAppsFlyerDataData calls Release or Fail.
            AppsFlyer.ProcessConversionData(ProcessAppsFlyerDataData);
        }

        void ProcessAppsFlyerDataData(AppsflyerConversionData data)
        {
            //Must be executed before error checking so the ID is set in the Analysis Manager
            SetSetAppsFlyerId();

            if (data.IsError)
            {
                var debugLog = string.Format(">>> AppsFlyer | initialization error: {0}", data.Error);
                Debugger.Log(debugLog, Debugger.LogLevelType.Error, LogEntryCategory.AppsFlyer);

                CrashlyticsCustomLogsManager.LogAppsFlyerInitializeFailure(debugLog);

                // Error results end the command without sending attribution to analytics; only the
                // id set above is kept.
                Fail();
                return;
            }

            var debugLogSuccsess = string.Format(">>> AppsFlyer | Attribution data received: [{0}]", data.RawConversionData);
            Debugger.Log(debugLogSuccsess, Debugger.LogLevelType.Log, LogEntryCategory.AppsFlyer);

            AnalyticsManager.LogPlayerAttribution(data.RawConversionData);
            
            Release();
        }

        void SetSetAppsFlyerId()
        {
            // A null or empty id leaves the super property unchanged.
            if(string.IsNullOrEmpty(AppsFlyer.AppsflyerId))
            {
                return;
            }

            var key = AnalyticsManager.PlayerData.Ads_AppsFlyerId.ToString();
            // Updates the value when the key exists and adds it otherwise, so repeated runs keep
            // one entry.
            if(AnalyticsManager.SuperProperties.ContainsKey(key))
            {
                AnalyticsManager.SuperProperties[key] = AppsFlyer.AppsflyerId;
            }
            else
            {
                AnalyticsManager.SuperProperties.Add(key, AppsFlyer.AppsflyerId);
            }
        }
    }
}
