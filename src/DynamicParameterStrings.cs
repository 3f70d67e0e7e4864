/// <summary>
/// Holds string keys as public static fields, one per setting: feature on/off flags, tracking
/// endpoint, stream and access-key names, bundle name and version, spin-count thresholds and
/// invite-popup options. These are static fields rather than const, so their values are read at run
/// time and they cannot serve as switch-case labels.
/// </summary>
public static class DynamicParameterStrings
{
    public static string IS_ADX_ENABLED = "IsAdxEnabled";
    public static string IS_APPSFLYER_ENABLED = "IsAppsFlyerEnabled";
    public static string OFFERS_MIN_SPINS_AMOUNT = "OffersMinSpinsAmount";
    public static string IS_MIXPANEL_ENABLED = "IsMixPanelEnabled";
    /// <summary>
    /// Some flags have platform-suffixed twins (Web, WebGL) with separate key strings.
    /// </summary>
    public static string IS_MIXPANEL_ENABLED_WEBGL = "IsMixPanelEnabledWebGL";
    public static string IS_CLOUDFRONT_ENABLED = "IsCloudFrontEnabled";
    public static string SQS_TRACKING_URL = "SqsTrackingUrl";
    public static string KINESIS_TRACKING_STREAM = "KinesisTrackingStream";
    public static string KINESIS_ACCESS_KEY = "KinesisTrackingAccessKey";
    public static string KINESIS_SECRET_KEY = "KinesisTrackingSecretKey";
    public static string IS_COMPLETED_ISLANDS_ENABLED = "IsCompletedIslandsEnabled";
    public static string IS_COMPLETED_ISLANDS_ENABLED_WEB = "IsCompletedIslandsEnabledWeb";
    public static string IS_COMPLETED_ISLANDS_ENABLED_WEBGL = "IsCompletedIslandsEnabledWebGL";
    /// <summary>
    /// These two keys use underscores and mixed case, unlike the PascalCase style of the other
    /// keys.
    /// </summary>
    public static string DECAL_BUNDLE_NAME = "Decal_bundle_name";
    public static string DECAL_BUNDLE_VERSION = "Decal_bundle_version";
    public static string SPINS_TO_CLOSE_MAP_NAV_BTN = "SpinsToCloseMapNavButton";
    public static string MARK_ALL_FRIENDS_AFTER_INVITE = "InvitePopupMarkAllFriendsAfterInvite";
    public static string MARK_ALL_FRIENDS_ON_POPUP_OPEN = "InvitePopupMarkAllFriends";
}
