// Stand-in for the iOS Game Center plugin's GameCenterManager (not the plugin): the player is never signed in; calls are logged and do nothing.
using StandIn.Sdks;

public static class GameCenterManager
{
    public static void Initialize(bool showLoginUi)
    {
        SdkLog.Call("GameCenter", "Initialize (iOS only, nothing to do)");
    }

    public static bool IsUserAuthenticated()
    {
        return false;
    }

    public static string GetUserID()
    {
        return null;
    }

    public static void ShowAchievementUI()
    {
        SdkLog.Call("GameCenter", "ShowAchievementUI");
    }

    public static void ShowLeaderboardUI()
    {
        SdkLog.Call("GameCenter", "ShowLeaderboardUI");
    }

    public static void AddAchievementProgress(string achievementId, float percent)
    {
        SdkLog.Call("GameCenter", "AddAchievementProgress " + achievementId + " " + percent);
    }

    public static void ReportAchievementProgress(string achievementId, float percent)
    {
        SdkLog.Call("GameCenter", "ReportAchievementProgress " + achievementId + " " + percent);
    }

    public static void ResetAchievements()
    {
        SdkLog.Call("GameCenter", "ResetAchievements");
    }
}
