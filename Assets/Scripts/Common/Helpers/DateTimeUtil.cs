/*
 * Converts between DateTime values and counts measured from UnixEpoch in UTC.
 */
using System;

namespace Assets.Scripts.Common.Helpers
{
    public static class DateTimeUtil
    {
        public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        //  METHODS
        public static DateTime UnixTimeStampToDateTime(long unixTimeStamp)
        {
            // Input is in seconds; the result is in the device's local time zone.
            return UnixEpoch.AddSeconds(unixTimeStamp).ToLocalTime();
        }

        public static long ToUnixTimestamp(DateTime time)
        {
            // Returns whole milliseconds, truncated by the cast. Example: one second after
            // UnixEpoch gives 1000.
            return (long) time.ToUniversalTime().Subtract(UnixEpoch).TotalMilliseconds;
        }
    }
}
