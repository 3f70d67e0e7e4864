/*
 * Forwards analytics callbacks to the static CloudFrontTracking calls: transactions, player data
 * changes and events are each sent on directly. Player data actions are first translated into
 * CloudFrontTracking engage options.
 */
using System;
using System.Collections.Generic;

public class CloudFrontSender : AbstarctAnalyticsSender
{		
	public CloudFrontSender()
	{
	}
	
	public override void OnPlayerTransaction( DateTime time, float price)
	{
		CloudFrontTracking.SendTransaction(time, price);
	}
		
	public override void OnPlayerDataChange( AnalyticsManager.PlayerDataAction action, Dictionary<string, object> parameters)
	{
		// Starts as set, so any action not matched by a case below (none of Set_Once, Add, Append
		// or Union) is sent as set.
		CloudFrontTracking.EngageOptions engageAction = CloudFrontTracking.EngageOptions.set;

		switch(action)
		{
		case AnalyticsManager.PlayerDataAction.Set_Once:
			engageAction = CloudFrontTracking.EngageOptions.set_once;
			break;

		case AnalyticsManager.PlayerDataAction.Add:
			engageAction = CloudFrontTracking.EngageOptions.add;
			break;

		case AnalyticsManager.PlayerDataAction.Append:
			engageAction = CloudFrontTracking.EngageOptions.append;
			break;

		case AnalyticsManager.PlayerDataAction.Union:
			engageAction = CloudFrontTracking.EngageOptions.union;
			break;
		}

		CloudFrontTracking.SendEngage(engageAction, parameters);
	}

	public override void OnStopTimedEvent(string eventId, Dictionary<string, object> parameters)
	{
	}

	public override void OnEvent(string eventId, bool isTimed, Dictionary<string, object> parameters)
	{
		// The shared AnalyticsManager.SuperProperties go along with every event. isTimed is not
		// passed on, so timed and untimed events are sent the same way.
		CloudFrontTracking.SendEvent(eventId, parameters, AnalyticsManager.SuperProperties);
	}
}
