using System;
using System.Globalization;
using System.Linq;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Conversions of the text that the server and the forms deliver; numbers are read in the
    /// invariant culture and a value that cannot be read gives the default.
    /// </summary>
    public static class StringUtil
    {
        public static int ToInt(this string value, int defaultValue = 0)
        {
            return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        public static int? ToNullableInt(this string value, Func<int, bool> isValid = null)
        {
            return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) && (isValid == null || isValid(result))
                ? result
                : null;
        }

        /// <summary>
        /// Sets the result only when the text holds a number.
        /// </summary>
        public static bool ToDouble(this string value, ref double result)
        {
            if (!double.TryParse(value?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed))
                return false;
            result = parsed;
            return true;
        }

        public static double ToDouble(this string value, double defaultValue = 0)
        {
            double result = defaultValue;
            ToDouble(value, ref result);
            return result;
        }

        public static bool ToDecimal(this string value, out decimal result)
        {
            return decimal.TryParse(value?.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out result);
        }

        public static decimal ToDecimal(this string value, decimal defaultValue = 0)
        {
            return ToDecimal(value, out decimal result) ? result : defaultValue;
        }

        public static decimal? ToNullableDecimal(this string value)
        {
            return ToDecimal(value, out decimal result) ? result : null;
        }

        /// <summary>
        /// "true"/"false" in any case, or a number (non-zero is true).
        /// </summary>
        public static bool ToBool(this string value, bool defaultValue = false)
        {
            if (bool.TryParse(value?.Trim(), out var result))
                return result;
            return int.TryParse(value?.Trim(), out var number) ? number != 0 : defaultValue;
        }

        /// <summary>
        /// "true" for true and null for false, so a false flag leaves its XML attribute out.
        /// </summary>
        public static string BoolToXmlTrueOrNull(this bool value)
        {
            return value ? "true" : null;
        }

        public static string BoolToIntStr(this bool value)
        {
            return value ? "1" : "0";
        }

        public static string NullIfEmpty(this string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        public static string StringOrDefault(this string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public static bool IsEmptyTrimmed(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool EqualsInvariantIgnoreCase(this string first, string second)
        {
            return string.Equals(first, second, StringComparison.InvariantCultureIgnoreCase);
        }

        public static int CompareInvariantIgnoreCase(this string first, string second)
        {
            return string.Compare(first, second, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// True when the text holds a character outside the 16-bit range (a surrogate pair, such
        /// as an emoji), which the server cannot store.
        /// </summary>
        /// <summary>
        /// The number with a decimal point whatever the culture; null stays null.
        /// </summary>
        public static string ToDecimalPtString(this double? value)
        {
            return value?.ToString(CultureInfo.InvariantCulture);
        }

        public static string To2DigitString(this int value)
        {
            return value.ToString("00", CultureInfo.InvariantCulture);
        }

        public static bool Contains32bitChars(this string value)
        {
            return value != null && value.Any(char.IsSurrogate);
        }
    }
}
