/*
 * Sends analytics events to a settable server address as JSON posts of the form {Name,
 * Properties}. Each post's properties are the stored super properties with the event's own
 * properties laid over them. Initialize and ChangeAnalyticsServerAddress both set the address and
 * turn the feature on or off to match it. SendEvent does nothing while the feature is off.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PirateKings.Assets.Scripts.Utils;
using UnityEngine.Networking;

namespace PirateKings.CloudAnalytics
{
    /// <summary>
    /// Posts each event, with its properties over the super properties, as JSON to the cloud
    /// analytics server. The feature is on while a server address is set.
    /// </summary>
    public class CloudAnalytics : ICloudAnalytics
    {
        private readonly Dictionary<string, object> _superProperties = new Dictionary<string, object>();
        private string _serverAddress;

        public bool IsFeatureOn { get; set; }

        public void Initialize(string baseServerAddress)
        {
            ChangeAnalyticsServerAddress(baseServerAddress);
        }

        public void ChangeAnalyticsServerAddress(string newAddress)
        {
            _serverAddress = newAddress;
            // A null or empty address turns sending off; any other address turns it on.
            IsFeatureOn = !string.IsNullOrEmpty(newAddress);
        }

        public virtual void SendEvent(AbstractCloudAnalyticsEvent eventToLog)
        {
            if (!IsFeatureOn)
            {
                return;
            }

            // The super properties are copied first, so an event's property wins on a shared key.
            // Super properties {Level: 3, Mode: A} with event {Level: 5} send Level 5 and Mode A,
            // and the stored super properties stay unchanged.
            var properties = new Dictionary<string, object>(_superProperties);
            foreach (KeyValuePair<string, object> property in eventToLog.Properties)
            {
                properties[property.Key] = property.Value;
            }

            string json = JsonConvert.SerializeObject(new Dictionary<string, object> { { "Name", eventToLog.Name }, { "Properties", properties } });
            UnityWebRequest request = UnityWebRequest.Post(_serverAddress, json, "application/json");
            // The send is not awaited. The callback only logs a warning on error, and it disposes
            // the request either way, so a failed event is dropped and not retried.
            request.SendWebRequest().completed += operation =>
            {
                if (request.error != null)
                {
                    Debugger.Log("Cloud analytics: " + eventToLog.Name + " not sent: " + request.error, Debugger.LogLevelType.Warn, LogEntryCategory.GameAnalytics);
                }
                request.Dispose();
            };
        }

        /// <summary>
        /// A later call with the same key replaces the value, which then applies to every event
        /// sent afterwards.
        /// </summary>
        public void AddUpdateSuperProperty(string propertyKey, string propertyValue)
        {
            _superProperties[propertyKey] = propertyValue;
        }
    }
}
