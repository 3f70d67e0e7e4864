/*
 * Maps each saved setting to a static property: getters read with a default for a missing key
 * (empty text, false, or a multiplier of 1), and setters write through the save manager. String
 * values pass through SaveString, so an empty or null value removes the key instead of being
 * stored.
 */
using MideRel.SaveManger;

/// <summary>
/// The game's saved settings, kept in PlayerPrefs through JellySaveManager. Every write is
/// committed at once, so a value survives a restart.
/// </summary>
public static class SaveManager
{
    private const string REGULAR_USER_NAME_KEY = "RegularUserName";
    private const string LAST_PLAYER_NAME_KEY = "LastPlayerName";
    private const string IS_CONNECTED_TO_FACEBOOK_KEY = "IsConnectedToFacebook";
    private const string LAST_BET_MULTIPLIER_KEY = "LastBetMultiplier";
    /// <summary>
    /// Filled with the player key, giving one flag per player: key abc becomes
    /// IsEnterNameTutorialDone_abc.
    /// </summary>
    private const string ENTER_NAME_TUTORIAL_DONE_KEY_FORMAT = "IsEnterNameTutorialDone_{0}";
    private const string CLOUD_ANALYTICS_EVENT_NAME_TO_CRASH_KEY = "CloudAnalyticsEventNameToCrash";
    /// <summary>
    /// Returned when no multiplier was saved yet, so a fresh install starts at a multiplier of 1.
    /// </summary>
    private const int DEFAULT_BET_MULTIPLIER = 1;

    public static string RegularUserName
    {
        get { return JellySaveManager.Load(REGULAR_USER_NAME_KEY, string.Empty); }
        set { SaveString(REGULAR_USER_NAME_KEY, value); }
    }

    public static string LastPlayerName
    {
        get { return JellySaveManager.Load(LAST_PLAYER_NAME_KEY, string.Empty); }
        set { SaveString(LAST_PLAYER_NAME_KEY, value); }
    }

    public static bool IsConnectedToFacebook
    {
        get { return JellySaveManager.Load(IS_CONNECTED_TO_FACEBOOK_KEY, false); }
        // Bools and ints skip SaveString, so false or 0 are stored as values, not as deletions.
        set { JellySaveManager.SaveBool(IS_CONNECTED_TO_FACEBOOK_KEY, value, true); }
    }

    public static int LastBetMultiplier
    {
        get { return JellySaveManager.Load(LAST_BET_MULTIPLIER_KEY, DEFAULT_BET_MULTIPLIER); }
        set { JellySaveManager.SaveInt(LAST_BET_MULTIPLIER_KEY, value, true); }
    }

    /// <summary>
    /// Debug setting: the cloud analytics event whose sending crashes the app; empty for none.
    /// </summary>
    public static string CloudAnalyticsEventNameToCrash
    {
        get { return JellySaveManager.Load(CLOUD_ANALYTICS_EVENT_NAME_TO_CRASH_KEY, string.Empty); }
        set { SaveString(CLOUD_ANALYTICS_EVENT_NAME_TO_CRASH_KEY, value); }
    }

    public static void SetIsEnterNameTutorialDone(string playerKey, bool isDone)
    {
        JellySaveManager.SaveBool(string.Format(ENTER_NAME_TUTORIAL_DONE_KEY_FORMAT, playerKey), isDone, true);
    }

    private static void SaveString(string key, string value)
    {
        // Deleting rather than saving an empty value reads back the same, since the string getters
        // default to string.Empty, and leaves no empty entries behind.
        if (string.IsNullOrEmpty(value))
        {
            JellySaveManager.DeleteKey(key, true);
            return;
        }

        JellySaveManager.SaveString(key, value, true);
    }
}
