using System;

namespace PirateKings.Framework.Helpers
{
    /// <summary>
    /// The timers' default text: "hh:mm:ss", or "Nd Nh" once the time reaches maxHoursToDisplay
    /// hours (0 for no limit). Negative times show as zero.
    /// </summary>
    public static class TimersTimeDefaultFormatHelper
    {
        public static string GetFormatedTime(long seconds, int maxHoursToDisplay = 0)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, seconds));
            long totalHours = (long)time.TotalHours;
            if (maxHoursToDisplay > 0 && totalHours >= maxHoursToDisplay)
            {
                return string.Format("{0}d {1}h", time.Days, time.Hours);
            }

            return string.Format("{0:00}:{1:00}:{2:00}", totalHours, time.Minutes, time.Seconds);
        }
    }
}
