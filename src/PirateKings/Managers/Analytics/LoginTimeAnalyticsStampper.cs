using UnityEngine;

namespace PirateKings.Managers.Analytics
{
    /// <summary>
    /// Stamps how long the prelogin loading took
    /// and how long the login buttons were shown.
    /// </summary>
	public static class LoginTimeAnalyticsStampper
	{
        public static float LoadingStartTime { get; set; }
        public static float LoginButtonsShowStartTime { get; set; }

        public static float TotalPreloginLoadingSecs { get; set; }
        public static float TotalPreloginButtonsShowSecs { get; set; }

        public static void StampLoadingTime()
	    {
            // Unscaled time, so a paused or slowed timeScale does not shrink the figure.
            // LoadingStartTime must be set first; if it is still 0 this yields seconds since
            // startup.
            TotalPreloginLoadingSecs = Time.unscaledTime - LoadingStartTime;
	    }

        public static void StampLoginButtonShowTime()
	    {
            // Same rule as loading: set LoginButtonsShowStartTime when the buttons appear, or the
            // result counts from startup.
            TotalPreloginButtonsShowSecs = Time.unscaledTime - LoginButtonsShowStartTime;
	    }
	}
}
