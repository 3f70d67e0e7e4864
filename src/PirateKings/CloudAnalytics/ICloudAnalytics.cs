/*
 * Cloud analytics sender: it is initialized with a base server address that can be changed later.
 * It sends events and sets super properties as string key-value pairs, and has an IsFeatureOn
 * switch.
 */
namespace PirateKings.CloudAnalytics
{
	public interface ICloudAnalytics
	{
		bool IsFeatureOn { get; set; }
		
		void Initialize(string baseServerAddress);
		void ChangeAnalyticsServerAddress(string newAddress);
		void SendEvent(AbstractCloudAnalyticsEvent eventToLog);
		void AddUpdateSuperProperty(string propertyKey, string propertyValue);
	}
}
