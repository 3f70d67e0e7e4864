/// <summary>
/// Holds the details of one popup event for analytics: which popup was shown, what triggered it,
/// optional trigger data and in-app item id, and the action taken.
/// </summary>
public class AnalyticsPopupData
{
    /// <summary>
    /// BetMultiplierUsed is not a constructor argument, so it stays 0 unless a caller sets it
    /// afterwards.
    /// </summary>
    public AnalyticsPopupData(MessagePopup.PopupType popupType, PopupTrigger popupTrigger, int triggerData = -1, string inAppItemId = "", AnalyticsManager.ExtraData actionTaken = AnalyticsManager.ExtraData.Empty)
    {
        PopupType = popupType;
        PopupTrigger = popupTrigger;
        TriggerData = triggerData;
        InAppItemId = inAppItemId;
        ActionTaken = actionTaken;
    }

    public MessagePopup.PopupType PopupType { get; set; }
    public AnalyticsManager.ExtraData ActionTaken { get; set; }
    public PopupTrigger PopupTrigger { get; set; }
    public int TriggerData { get; set; }
    public string InAppItemId { get; set; }
    public int BetMultiplierUsed { get; set; }
}
