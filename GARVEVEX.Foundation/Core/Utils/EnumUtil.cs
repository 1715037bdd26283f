using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Enums from text or numbers, falling back to a default for anything the enum does not
    /// define. Names are matched without regard to case.
    /// </summary>
    public static class EnumUtil
    {
        public static T Parse<T>(this string value, T defaultValue = default(T)) where T : struct
        {
            return Enum.TryParse(value?.Trim(), true, out T result) && Enum.IsDefined(typeof(T), result) ? result : defaultValue;
        }

        public static T Parse<T>(int value, T defaultValue = default(T)) where T : struct
        {
            return ToEnum(value, defaultValue);
        }

        public static T ToEnum<T>(this string value, T defaultValue = default(T)) where T : struct
        {
            return Parse(value, defaultValue);
        }

        public static T ToEnum<T>(this int value, T defaultValue = default(T)) where T : struct
        {
            return Enum.IsDefined(typeof(T), value) ? (T)Enum.ToObject(typeof(T), value) : defaultValue;
        }

        /// <summary>
        /// The name of the enum value that the text stands for.
        /// </summary>
        public static string ParseToString<T>(string value, T defaultValue) where T : struct
        {
            return Parse(value, defaultValue).ToString();
        }

        /// <summary>
        /// Each value once: names that stand for the same value are one option.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Distinct();
        }

        /// <summary>
        /// The values that the filter lets through, in declaration order.
        /// </summary>
        public static List<T> ToList<T>(Func<T, bool> filter) where T : struct
        {
            return ToEnumerable<T>().Where(filter).ToList();
        }
    }
}
