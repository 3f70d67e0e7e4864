/*
 * Turns a DateTime into whole seconds elapsed since the Unix epoch constant.
 */
using System;

namespace MideRel.Extensions
{
    public static class DateTimeExtensions
    {
        private static readonly DateTime UnixTimeStamp = new DateTime(1970, 1, 1);
        public static long TotalSeconds(this DateTime dateTime)
        {
            // DateTime.Kind is ignored, so a local time is not shifted to UTC first. The cast
            // truncates toward zero: 1.9 seconds after the epoch gives 1, and 1.9 seconds before
            // it gives -1.
            var result = (long)(dateTime - UnixTimeStamp).TotalSeconds;
            return result;
        }
    }
}
