/*
 * Turns game actions into named analytics events, each built as alternating parameter names and
 * values. SendEvent first passes the pairs, formatted as strings, to the three IAnalyticsSender
 * instances. It then logs them to Firebase Analytics with SuperProperties appended. Some values
 * are held in static state between calls: gifting counts and the trigger set by callers, session
 * earnings, and the last winners wheel data from CacheWWData, which later events read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using PirateKings;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Managers.Analytics.Events;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.DataTypes.Tournaments;
using PirateKings.Framework.Managers.Analytics;
using PirateKings.Managers.Analytics;

/// <summary>
/// The game's analytics events. Each Log/Send call builds one named event with its parameters and
/// hands it to the analytics SDK; a few values (gifting, earnings, winners wheel) are kept here
/// between events and sent with the events that report them.
/// </summary>
public static class AnalyticsManager
{
    #region Types

    public enum PlayerDataAction
    {
        Set,
        Set_Once,
        Add,
        Append,
        Union
    }

    public enum ComplexEventType
    {
        InApp_Purchase_Popup_Opened,
        InApp_Purchase_Approved,
        InApp_Purchase_Fail,
        InApp_Purchase_Canceled
    }

    public enum ExtraData
    {
        Empty,
        PermissionsGranted,
        PermissionsDenied
    }

    public enum PlayerData
    {
        Ads_AppsFlyerId
    }

    #endregion Types

    /// <summary>
    /// Summed over every AddEarnings call while the process runs, and not reset by any method here.
    /// </summary>
    private static long _sessionEarnings;
    /// <summary>
    /// Last data passed to CacheWWData; UpdateTournamentPointsEarned reads its bar index.
    /// </summary>
    private static WinnersWheelAnalyticsData _winnersWheelData;

    /// <summary>
    /// Added to every Firebase event after the event's own parameters, but not passed to the
    /// senders.
    /// </summary>
    public static Dictionary<string, object> SuperProperties { get; } = new Dictionary<string, object>();

    #region Gifting state

    /// <summary>
    /// Set by callers and read when the gift screen events are sent.
    /// </summary>
    public static GiftOpenTriggerType GiftOpenTrigger { get; set; }
    public static GiftSendScreenState GiftSendScreenState { get; set; }
    public static int NumberOfFriends { get; set; }
    public static int NumberOfGiftableFriends { get; set; }
    public static int NumberofGiftsSent { get; set; }
    public static bool GiftingSentAll { get; set; }

    public static void LogGiftScreenOpen()
    {
        SendEvent("Gift_Screen_Open", "trigger", GiftOpenTrigger);
    }

    public static void LogGiftScreenClose()
    {
        SendEvent("Gift_Screen_Close", "trigger", GiftOpenTrigger, "screen_state", GiftSendScreenState, "friends", NumberOfFriends,
            "giftable_friends", NumberOfGiftableFriends, "gifts_sent", NumberofGiftsSent, "sent_all", GiftingSentAll);
        // Only the trigger is reset after the close event; the counts keep their values until set
        // again.
        GiftOpenTrigger = GiftOpenTriggerType.None;
    }

    #endregion Gifting state

    #region Popups

    public static void LogPopupOpened(MessagePopup.PopupType popupType, PopupTrigger popupTrigger = PopupTrigger.None, int triggerData = -1, string inAppItemId = "",
        string inAppItemTypeAmount = "", long price = -1, string currency = "", int popupsInSession = -1, int betMultiplierUsed = -1)
    {
        // Optional values left unset go out as their defaults, -1 or an empty string.
        SendEvent("Popup_Opened", "popup_type", popupType, "trigger", popupTrigger, "trigger_data", triggerData, "inapp_item_id", inAppItemId,
            "inapp_item_type_amount", inAppItemTypeAmount, "price", price, "currency", currency, "popups_in_session", popupsInSession, "bet_multiplier", betMultiplierUsed);
    }

    public static void LogPopupClosed(MessagePopup.PopupType popupType, ExtraData actionTaken = ExtraData.Empty, PopupTrigger popupTrigger = PopupTrigger.None, int triggerData = -1,
        string inAppItemId = "", string inAppItemTypeAmount = "", long price = -1, string currency = "", int betMultiplierUsed = -1)
    {
        SendEvent("Popup_Closed", "popup_type", popupType, "action_taken", actionTaken, "trigger", popupTrigger, "trigger_data", triggerData, "inapp_item_id", inAppItemId,
            "inapp_item_type_amount", inAppItemTypeAmount, "price", price, "currency", currency, "bet_multiplier", betMultiplierUsed);
    }

    public static void LogPopupClosed(MessagePopup.PopupType popupType, ExtraData actionTaken, int triggerData, string inAppItemId, string inAppItemTypeAmount, long price,
        string currency, int betMultiplierUsed)
    {
        // Same as the main overload, with the trigger fixed at None.
        LogPopupClosed(popupType, actionTaken, PopupTrigger.None, triggerData, inAppItemId, inAppItemTypeAmount, price, currency, betMultiplierUsed);
    }

    public static void LogPopupClosed(AnalyticsPopupData popupData)
    {
        // Item amount, price and currency are left at their defaults.
        LogPopupClosed(popupData.PopupType, popupData.ActionTaken, popupData.PopupTrigger, popupData.TriggerData, popupData.InAppItemId,
            betMultiplierUsed: popupData.BetMultiplierUsed);
    }

    #endregion Popups

    #region Purchases and earnings

    public static void LogInAppEvent(InAppEventData data)
    {
        PremiumItem item = data.PremiumItem;
        // The event name is the text of data.EventType. A missing premium item sends empty strings
        // for both ids.
        SendEvent(data.EventType.ToString(), "inapp_item_id", item == null ? string.Empty : item.ID, "product_id", item == null ? string.Empty : item.ExternalId,
            "trigger", data.Trigger, "trigger_data", data.TriggerData, "inapp_item_type_amount", data.InAppItemTypeAmount, "error", data.ErrorMessage);
    }

    public static void AddEarnings(long amount)
    {
        // Amounts of 100 and then 50 send session_earnings 100 and then 150.
        _sessionEarnings += amount;
        SendEvent("Earnings_Added", "amount", amount, "session_earnings", _sessionEarnings);
    }

    public static void LogPlayerAttribution(string rawConversionData)
    {
        SendEvent("Player_Attribution", "conversion_data", rawConversionData);
    }

    #endregion Purchases and earnings

    #region Wheel, race and tournaments

    public static void LogMultiplierChanged(int previousMultiplier, int newMultiplier, int maxMultiplier)
    {
        SendEvent("Bet_Multiplier_Changed", "previous", previousMultiplier, "new", newMultiplier, "max", maxMultiplier);
    }

    public static void CacheWWData(WinnersWheelAnalyticsData data)
    {
        _winnersWheelData = data;
    }

    public static void UpdateTournamentPointsEarned(TournamentActionName action, int earnedPoints)
    {
        // Takes the bar index from the data last passed to CacheWWData.
        SendEvent("Tournament_Points_Earned", "action", action, "points", earnedPoints, "ww_bar_index", _winnersWheelData.BarIndex);
    }

    public static void LogRaceTournamentMilesEarned(RaceTriggerType trigger, long playerRank, long playerScore, long betAmount, long defaultBetAmount, long position,
        long maxBetIndex, long biggestMilestoneScore)
    {
        SendEvent("Race_Miles_Earned", "trigger", trigger, "rank", playerRank, "score", playerScore, "bet", betAmount, "default_bet", defaultBetAmount,
            "position", position, "max_bet_index", maxBetIndex, "biggest_milestone", biggestMilestoneScore);
    }

    public static void LogStealDuringRace(long stolenAmount, long betAmount, long cashBalance)
    {
        SendEvent("Race_Steal", "stolen", stolenAmount, "bet", betAmount, "cash", cashBalance);
    }

    #endregion Wheel, race and tournaments

    #region Wheel spins

    public static void LogSpinEnd(int betMultiplier, int spinsCost, WheelEconomyType slotType, long slotAmount, int maxMultiplier, string bombType,
        int bombAmount, string packId, int tournamentPoints, PirateKings.Web_Service.ServerObjects.DataObjects.WinnersWheelSpinResultData winnersWheelData)
    {
        // Without winners wheel data, points go out as 0 and bar completed as false.
        SendEvent("Spin_End", "multiplier", betMultiplier, "spins_cost", spinsCost, "slot_type", slotType, "slot_amount", slotAmount,
            "max_multiplier", maxMultiplier, "bomb_type", bombType, "bomb_amount", bombAmount, "pack_id", packId, "tournament_points", tournamentPoints,
            "ww_points", winnersWheelData == null ? 0 : winnersWheelData.EarnedTokens, "ww_bar_completed", winnersWheelData != null && winnersWheelData.IsBarCompleted);
    }

    #endregion Wheel spins

    #region Missions and mini games

    public static void LogTargetEnd(MissionTargetEndAnalyticsData data)
    {
        SendEvent("Mission_Target_End", "completed", data.IsTargetCompleted, "time_ended", data.IsTimeEnded, "prize", data.PrizeClaimed);
    }

    public static void LogMissionsBsAttack(MissionBsAttackAnalyticsData data)
    {
        SendEvent("Mission_Bs_Attack", "boss_type", data.BossType, "bomb", data.BombId, "item", data.ItemId, "result", data.Result, "max_hp", data.MaxHp,
            "items_hp", data.ItemsHp, "items_location", data.ItemsLocation, "prize", data.PrizeClaimed);
    }

    public static void LogMiniGameAfterPurchase3ChestsEnd(Mgap3ChestEndData data)
    {
        SendEvent("MiniGame_End", "type", data.Type, "name", data.Name, "prize", data.Prize, "prize_not_received", data.PrizeNotReceived, "options", data.TotalOptions);
    }

    #endregion Missions and mini games

    #region Pirate quests

    public static void LogQuestSkiped(string questId)
    {
        SendEvent("Quest_Skipped", "quest_id", questId);
    }

    public static void LogQuestFinished(string questId)
    {
        SendEvent("Quest_Finished", "quest_id", questId);
    }

    #endregion Pirate quests

    #region Leaderboard

    public static void LogLeaderboardOpen()
    {
        SendEvent("Leaderboard_Open");
    }

    public static void LogLeaderboardClose(int globalPosition, int friendsPosition, bool seenAllLists)
    {
        SendEvent("Leaderboard_Close", "global_position", globalPosition, "friends_position", friendsPosition, "seen_all_lists", seenAllLists);
    }

    public static void LogLeaderboardViewIsland(SimplePlayer player, int index)
    {
        SendEvent("Leaderboard_View_Island", "player", player == null ? string.Empty : player.PublicId, "index", index);
    }

    #endregion Leaderboard

    #region Attack

    public static void LogAttackEnded(SimplePlayer target, AttackResult result, int islandLevel, IslandItemType targetItem, int itemLevel, string itemName,
        bool forcedAfterDisconnection, string targetPublicId, bool isReDamaged, long goldGained, int tournamentPoints, int multiplier)
    {
        SendEvent("Attack_Ended", "target_type", target == null ? string.Empty : target.PlayerType.ToString(), "target", targetPublicId, "result", result,
            "island_level", islandLevel, "item", targetItem, "item_level", itemLevel, "item_name", itemName, "forced_after_disconnection", forcedAfterDisconnection,
            "re_damaged", isReDamaged, "gold", goldGained, "tournament_points", tournamentPoints, "multiplier", multiplier);
    }

    #endregion Attack

    #region Collections

    public static void SendCollectionsOnboardingStartEvent(string trigger)
    {
        SendEvent("Collections_Onboarding_Start", "trigger", trigger);
    }

    public static void SendCollectionsOnboardingIntroPopupEvent()
    {
        SendEvent("Collections_Onboarding_Intro_Popup");
    }

    public static void SendCollectionsOnboardingRevealingCardsEvent()
    {
        SendEvent("Collections_Onboarding_Revealing_Cards");
    }

    public static void SendCollectionsOnboardingEndEvent()
    {
        SendEvent("Collections_Onboarding_End");
    }

    public static void SendAlbumPackAnimationCompletedEvent(bool wasAnimationCompleted)
    {
        SendEvent("Album_Pack_Animation", "completed", wasAnimationCompleted);
    }

    public static void SendAlbumCardClickEvent(PirateKings.Collections.CardViewModel card)
    {
        SendEvent("Album_Card_Click", "card_id", card.CardId, "card_set_id", card.CardSetId, "amount", card.Amount, "is_new", card.IsNew);
    }

    public static void SendAlbumPacksReceivedEvent(AnalyticsPackReceivedData analyticsPackReceivedData)
    {
        // The pack id sequence is formatted as a brace list, such as {a,b}.
        SendEvent("Album_Packs_Received", "packs", analyticsPackReceivedData.Packs.Select(pack => pack.PackId), "quest_id", analyticsPackReceivedData.ClaimedQuestId);
    }

    #endregion Collections

    #region Quests, gifting and friends

    public static void LogQuestClaimed(string questId, PirateKings.Framework.DataTypes.PirateQuests.RewardType rewardType, long amount, PirateKings.Collections.Definitions.CollectiblesTriggerData collectibles, int packSize)
    {
        // Null trigger data or a null pack list counts as 0 packs.
        SendEvent("Quest_Claimed", "quest_id", questId, "reward_type", rewardType, "amount", amount,
            "packs", collectibles == null || collectibles.Packs == null ? 0 : collectibles.Packs.Count(), "pack_size", packSize);
    }

    public static void LogQuestInSession(IDictionary<PirateKings.Framework.DataTypes.PirateQuests.PirateQuestType, PirateKings.Framework.DataTypes.PirateQuests.PirateQuest> quests)
    {
        SendEvent("Quests_In_Session", "quest_ids", quests.Values.Select(quest => quest.QuestId));
    }

    public static void SendCollectionsQuestChangeEvent(string questId, PirateKings.Framework.DataTypes.PirateQuests.RewardType rewardType, long amount)
    {
        SendEvent("Collections_Quest_Change", "quest_id", questId, "reward_type", rewardType, "amount", amount);
    }

    /// <summary>
    /// Kept for the gifts screen's close event.
    /// </summary>
    public static void SetNumOfGiftableFriends(IList<PirateKings.Managers.Gifting.GiftFriend> friends)
    {
        // Five friends, two of them already sent to, give 5 and 3.
        NumberOfFriends = friends.Count;
        NumberOfGiftableFriends = friends.Count(friend => !friend.IsAlreadySentTo);
    }

    public static void CountNumberOfNewGifts(List<Web_Service.ServerObjects.DataObjects.GiftData> gifts)
    {
        // Sends the total count and the count with status New.
        SendEvent("Gifts_Listed", "gifts", gifts.Count, "new_gifts", gifts.Count(gift => gift.Status == Web_Service.ServerObjects.DataObjects.GiftData.StatusType.New));
    }

    #endregion Quests, gifting and friends
    #region Missions

    public static void LogMissionScreenOpen(MissionCommonAnalyticsData data)
    {
        SendEvent("Mission_Screen_Open", "mission", data.MissionId, "target", data.CurrentTargetIndex, "targets", data.TargetsAmount,
            "trigger", data.TriggerSource, "time_left", data.RemainingTimeInSeconds);
    }

    public static void LogBsTargetStart(MissionBsTargetStartAnalyticsData data)
    {
        // Both start events are named Mission_Target_Start and differ only in the extra pairs
        // appended through TargetStartParameters.
        SendEvent("Mission_Target_Start", TargetStartParameters(data, "map", data.MapType, "boss_type", data.BossType, "bombs", data.BombsAmount));
    }

    public static void LogBuildIslandTargetStart(MissionBuildIslandTargetStartAnalyticsData data)
    {
        SendEvent("Mission_Target_Start", TargetStartParameters(data, "island_level", data.IslandLevel, "island_cost", data.IslandCost));
    }

    public static void LogMissionShopItemBought(MissionShopItemBoughtAnalyticsData data)
    {
        SendEvent("Mission_Shop_Item_Bought", "item", data.IslandItemType, "level", data.IslandItemLevel, "price", data.IslandItemPrice,
            "fixed", data.IsItemFixed, "items_level", data.IslandAllItemsLevel);
    }

    private static object[] TargetStartParameters(MissionTargetAnalyticsBaseData data, params object[] namesAndValues)
    {
        // The seven common pairs come first, then the target-specific ones.
        var parameters = new List<object> { "mission", data.MissionId, "target", data.TargetId, "type", data.TargetType, "position", data.TargetPosition,
            "economy_id", data.TargetEconomyId, "economy_name", data.EconomyName, "prize", data.Prize };
        parameters.AddRange(namesAndValues);
        return parameters.ToArray();
    }

    #endregion Missions

    private static void SendEvent(string eventName, params object[] namesAndValues)
    {
        // The senders get the pairs before Firebase does.
        SendToSenders(eventName, namesAndValues);
        var parameters = new List<Parameter>();
        // The condition i + 1 < Length drops a trailing name that has no value. Each name must be
        // a string, or the cast throws.
        for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
        {
            parameters.Add(new Parameter((string)namesAndValues[i], Format(namesAndValues[i + 1])));
        }

        // SuperProperties follow the event's pairs, so a name present in both is sent twice to
        // Firebase.
        parameters.AddRange(SuperProperties.Select(p => new Parameter(p.Key, Format(p.Value))));
        FirebaseAnalytics.LogEvent(eventName, parameters.ToArray());
    }

    private static string Format(object value)
    {
        // Null passes the first test and becomes an empty string, and strings stay whole even
        // though they are enumerable.
        if (value is string || !(value is IEnumerable))
        {
            return value == null ? string.Empty : value.ToString();
        }

        // Other sequences are joined recursively, so a list holding lists 1,2 and 3 gives
        // {{1,2},{3}}.
        return "{" + string.Join(",", ((IEnumerable)value).Cast<object>().Select(Format)) + "}";
    }

    #region Senders

    /// <summary>
    /// Created once when the class is first used. InitSenders and SendToSenders go through every
    /// sender in this order.
    /// </summary>
    private static readonly IAnalyticsSender[] _senders = { new SQSAnalyticsSender(), new MixPanelSender(), new CloudFrontSender() };

    /// <summary>
    /// Called once the player is known: the senders that track by user take the player's id.
    /// </summary>
    public static void InitSenders(string userId)
    {
        foreach (IAnalyticsSender sender in _senders)
        {
            sender.Init(userId);
        }
    }

    private static void SendToSenders(string eventName, object[] namesAndValues)
    {
        var parameters = new Dictionary<string, object>();
        for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
        {
            // Indexer assignment means a repeated name keeps its last value, unlike the Firebase
            // parameter list.
            parameters[(string)namesAndValues[i]] = Format(namesAndValues[i + 1]);
        }

        foreach (IAnalyticsSender sender in _senders)
        {
            // One dictionary instance is handed to every sender.
            sender.OnEvent(eventName, false, parameters);
        }
    }

    #endregion Senders
}
