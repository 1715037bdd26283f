using System;
using System.Globalization;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Times as the wGLN server writes them: "yyyy-MM-ddTHH:mm:ss", invariant culture. Times at
    /// or before wGlnMinDateTime (1970-01-01) mean "no time".
    /// </summary>
    public static class DateTimeUtil
    {
        private const string WGlnFormat = "yyyy-MM-ddTHH:mm:ss";

        public static readonly DateTime wGlnMinDateTime = new DateTime(1970, 1, 1);

        public static string wGlnMinDateTimeStr => ToString(wGlnMinDateTime);

        public static string ToString(DateTime dateTime)
        {
            return dateTime.ToString(WGlnFormat, CultureInfo.InvariantCulture);
        }

        public static string UtcNowString()
        {
            return ToString(DateTime.UtcNow);
        }

        /// <summary>
        /// The text of a valid time, else of wGlnMinDateTime; toUtc converts a local time first.
        /// </summary>
        public static string ToValidwGLNDateTimeStr(this DateTime dateTime, bool toUtc = false)
        {
            if (!dateTime.IsValidDateTime())
                return wGlnMinDateTimeStr;

            return ToString(toUtc ? ToUtc(dateTime) : dateTime);
        }

        public static string ToValidwGLNDateTimeStr(this string dateTime, bool toUtc = false)
        {
            return ToValidwGLNDateTimeStr(ParsewGlnDateTime(dateTime), toUtc);
        }

        /// <summary>
        /// wGlnMinDateTime when the text is empty or no time.
        /// </summary>
        public static DateTime ParsewGlnDateTime(string dateTime)
        {
            return DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) && result.IsValidDateTime()
                ? result
                : wGlnMinDateTime;
        }

        public static DateTime TStampToDateTime(string tStamp, DateTime defaultValue)
        {
            return DateTime.TryParse(tStamp, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var result)
                ? DateTime.SpecifyKind(result, DateTimeKind.Utc)
                : defaultValue;
        }

        /// <summary>
        /// A local (or unspecified) time as UTC; a UTC time stays.
        /// </summary>
        public static DateTime ToUtc(DateTime dateTime)
        {
            return dateTime.Kind == DateTimeKind.Utc ? dateTime : DateTime.SpecifyKind(dateTime, DateTimeKind.Local).ToUniversalTime();
        }

        /// <summary>
        /// Times read as "no time" (before the wGLN minimum) become default(DateTime).
        /// </summary>
        public static DateTime FixWGlnDateTime(this DateTime dateTime)
        {
            return dateTime.IsValidDateTime() ? dateTime : default(DateTime);
        }

        /// <summary>
        /// The time when valid, else wGlnMinDateTime.
        /// </summary>
        public static DateTime ToValidwGLNDateTime(this DateTime dateTime)
        {
            return dateTime.IsValidDateTime() ? dateTime : wGlnMinDateTime;
        }

        /// <summary>
        /// The time in UTC, ISO 8601 with "Z", e.g. for web queries.
        /// </summary>
        public static string UtcString(this DateTime dateTime)
        {
            return ToUtc(dateTime).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }

        public static DateTime FirstValid(DateTime first, DateTime second)
        {
            return first.IsValidDateTime() ? first : second;
        }

        public static string ToFilenameString(DateTime dateTime)
        {
            return dateTime.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }

        public static int Compare(DateTime first, DateTime second)
        {
            return DateTime.Compare(first, second);
        }

        public static string DefaultDateTimeString()
        {
            return ToString(default(DateTime));
        }
    }
}
