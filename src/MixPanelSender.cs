/*
 * Forwards game analytics callbacks to Mixpanel. Purchases go out as transactions, events go out
 * with the shared super properties, and player-data changes and sync requests become engage calls.
 * Both engage paths first turn the game's player-data action into a Mixpanel engage option using
 * the same mapping, so a new action has to be added in both places. Stopping a timed event sends
 * nothing.
 */
using System;
using System.Collections.Generic;
using PirateKings.Managers.Analytics;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames;

public class MixPanelSender : AbstarctAnalyticsSender
{
    public MixPanelSender()
    {
    }

    public override void OnPlayerTransaction(DateTime time, float price)
    {
        Mixpanel.SendTransaction(time, price);
    }

    public override void OnDataSyncRequested(IAnalyticsSyncRequest request)
    {
        // The request's action picks the engage option, and the request's parameters are sent
        // unchanged.
        Mixpanel.EngageOptions option = ConvertToEngageOption(request.Action);
        Mixpanel.SendEngage(option, request.Parameters);
    }

    /// <summary>
    /// Set_Once, Add, Append and Union map to the option of the same name. Every other value, Set
    /// included, keeps the default set option; for example, Add gives add.
    /// </summary>
    private Mixpanel.EngageOptions ConvertToEngageOption(AnalyticsManager.PlayerDataAction analyticsAction)
    {
        Mixpanel.EngageOptions option = Mixpanel.EngageOptions.set;
        switch (analyticsAction)
        {
            case AnalyticsManager.PlayerDataAction.Set_Once:
                option = Mixpanel.EngageOptions.set_once;
                break;
            case AnalyticsManager.PlayerDataAction.Add:
                option = Mixpanel.EngageOptions.add;
                break;
            case AnalyticsManager.PlayerDataAction.Append:
                option = Mixpanel.EngageOptions.append;
                break;
            case AnalyticsManager.PlayerDataAction.Union:
                option = Mixpanel.EngageOptions.union;
                break;
        }

        return option;
    }

    /// <summary>
    /// Uses the same action-to-option mapping as ConvertToEngageOption, written out inline.
    /// </summary>
    public override void OnPlayerDataChange(AnalyticsManager.PlayerDataAction action, Dictionary<string, object> parameters)
    {
        Mixpanel.EngageOptions option = Mixpanel.EngageOptions.set;
        switch (action)
        {
            case AnalyticsManager.PlayerDataAction.Set_Once:
                option = Mixpanel.EngageOptions.set_once;
                break;
            case AnalyticsManager.PlayerDataAction.Add:
                option = Mixpanel.EngageOptions.add;
                break;
            case AnalyticsManager.PlayerDataAction.Append:
                option = Mixpanel.EngageOptions.append;
                break;
            case AnalyticsManager.PlayerDataAction.Union:
                option = Mixpanel.EngageOptions.union;
                break;
        }
        Mixpanel.SendEngage(option, parameters);
    }

    /// <summary>
    /// Left empty, so timed events are never explicitly closed on Mixpanel.
    /// </summary>
    public override void OnStopTimedEvent(string eventId, Dictionary<string, object> parameters)
    {
    }

    public override void OnEvent(string eventId, bool isTimed, Dictionary<string, object> parameters)
    {
        // isTimed is ignored, and every event carries AnalyticsManager.SuperProperties.
        Mixpanel.SendEvent(eventId, parameters, AnalyticsManager.SuperProperties);
    }
}
