using System;

namespace Velnotia.Core.Utils
{
    /// <summary>
    /// Dates are stored as seconds since the Unix epoch, in UTC.
    /// </summary>
    public static class TimeUtils
    {
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static double ToEpochSeconds(this DateTime dateTime)
        {
            return (dateTime.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static DateTime FromEpochSeconds(this double seconds)
        {
            return Epoch.AddSeconds(seconds);
        }
    }
}
