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
        public static int ToInt(string value, int defaultValue = 0)
        {
            return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        public static int? ToNullableInt(string value, Func<int, bool> isValid = null)
        {
            return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) && (isValid == null || isValid(result))
                ? result
                : (int?)null;
        }

        public static bool ToDouble(string value, out double result)
        {
            return double.TryParse(value?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        public static double ToDouble(string value, double defaultValue = 0)
        {
            return ToDouble(value, out double result) ? result : defaultValue;
        }

        public static bool ToDecimal(string value, out decimal result)
        {
            return decimal.TryParse(value?.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out result);
        }

        public static decimal ToDecimal(string value, decimal defaultValue)
        {
            return ToDecimal(value, out decimal result) ? result : defaultValue;
        }

        public static decimal? ToNullableDecimal(string value)
        {
            return ToDecimal(value, out decimal result) ? result : (decimal?)null;
        }

        /// <summary>
        /// "true"/"false" in any case, or a number (non-zero is true).
        /// </summary>
        public static bool ToBool(string value, bool defaultValue = false)
        {
            if (bool.TryParse(value?.Trim(), out var result))
                return result;
            return int.TryParse(value?.Trim(), out var number) ? number != 0 : defaultValue;
        }

        /// <summary>
        /// "true" for true and null for false, so a false flag leaves its XML attribute out.
        /// </summary>
        public static string BoolToXmlTrueOrNull(bool value)
        {
            return value ? "true" : null;
        }

        public static string BoolToIntStr(bool value)
        {
            return value ? "1" : "0";
        }

        public static string NullIfEmpty(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        public static string StringOrDefault(string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public static bool IsEmptyTrimmed(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool EqualsInvariantIgnoreCase(string first, string second)
        {
            return string.Equals(first, second, StringComparison.InvariantCultureIgnoreCase);
        }

        public static int CompareInvariantIgnoreCase(string first, string second)
        {
            return string.Compare(first, second, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// True when the text holds a character outside the 16-bit range (a surrogate pair, such
        /// as an emoji), which the server cannot store.
        /// </summary>
        public static bool Contains32bitChars(string value)
        {
            return value != null && value.Any(char.IsSurrogate);
        }
    }
}
