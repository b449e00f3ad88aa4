/*
 * Converts a string of whole seconds since 1970-01-01 UTC to local time; long.Parse throws on
 * empty or non-numeric input.
 */
using System;

namespace Code
{
    public static class DateUtils
    {
        /// <summary>
        /// 时间戳（自 1970-01-01 UTC 起的秒数）转为本地时间
        /// </summary>
        public static DateTime ConvertStringToDateTime(string s)
        {
            DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return start.AddSeconds(long.Parse(s)).ToLocalTime();
        }
    }
}
