/*
 * Converts Unix timestamps in whole seconds to DateTime values.
 */
using System;

namespace PirateKings.Assets.Scripts.Utils
{
    public static class DateTimeUtils
    {
        private static DateTime _unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        public static DateTime FromEpoch(long seconds) 
        {
            // AddSeconds keeps the epoch's Utc kind. Negative seconds give times before the epoch.
            return _unixEpoch.AddSeconds (seconds);
        }
    }

}
