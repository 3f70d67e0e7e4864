using System;
using System.Collections.Generic;

namespace PirateKings.Managers.Analytics
{
	/// <summary>
	/// Calls with isTimed true are paired with a later OnStopTimedEvent that uses the same eventId.
	/// </summary>
	public interface IAnalyticsSender
	{
		/// <summary>
		/// The parameter type is object, so each implementation decides what it accepts.
		/// </summary>
		void Init(object initializationParams);		
		void OnDataSyncRequested(IAnalyticsSyncRequest request);
		void OnPlayerTransaction(DateTime time, float price);
		void OnPlayerDataChange(AnalyticsManager.PlayerDataAction action, Dictionary<string, object> parameters);
		void OnStopTimedEvent(string eventId, Dictionary<string, object> parameters);
		void OnEvent(string eventId, bool isTimed, Dictionary<string, object> parameters);
	}

	/// <summary>
	/// Add and AddRange return a request, so calls can be chained.
	/// </summary>
	public interface IAnalyticsSyncRequest
	{
		/// <summary>
		/// The action related to the request.
		/// </summary>
		AnalyticsManager.PlayerDataAction Action { get; }

		/// <summary>
		/// Parameters bundled with the request.
		/// </summary>
		IDictionary<string, object> Parameters { get; }

		/// <summary>
		/// Add key/value pair of parameters to bundle with the request.
		/// </summary>
		IAnalyticsSyncRequest Add(string key, object parameter);

		/// <summary>
		/// Add key/value pair of parameters to bundle with the request.
		/// </summary>
		IAnalyticsSyncRequest AddRange(IDictionary<string, object> parameters);
	}
}
