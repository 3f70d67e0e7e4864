/*
 * Sends only plain events to SQSTracking, with the shared super properties. Data sync,
 * transactions, player-data changes and stopping timed events do nothing. Init hands the user id
 * to SQSTracking.
 */
using System;
using System.Collections.Generic;
using PirateKings.Managers.Analytics;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames;

public class SQSAnalyticsSender : AbstarctAnalyticsSender
{
    public SQSAnalyticsSender()
    {
    }

    public override void OnDataSyncRequested(IAnalyticsSyncRequest request)
    {

    }

    public override void OnPlayerTransaction(DateTime time, float price)
    {

    }

    public override void OnPlayerDataChange(AnalyticsManager.PlayerDataAction action, Dictionary<string, object> parameters)
    {

    }

    public override void OnStopTimedEvent(string eventId, Dictionary<string, object> parameters)
    {

    }

    public override void Init(object initializeParameters)
    {
        // Init expects a string; any other type throws InvalidCastException here.
        string userId = (string)initializeParameters;
        SQSTracking.Init(userId);
    }

    public override void OnEvent(string eventId, bool isTimed, Dictionary<string, object> parameters)
    {
        // isTimed is ignored.
        SQSTracking.SendEvent(eventId, parameters, AnalyticsManager.SuperProperties);
    }
}
