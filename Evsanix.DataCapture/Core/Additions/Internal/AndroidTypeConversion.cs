/*
 * Converts between .NET primitives and their boxed Java counterparts for five types: bool, int,
 * float, double and string. ConvertFromNative unboxes a Java.Lang.Object into T, gated by
 * RequireCondition. TryConvertFromNative does the same behind a plain type test and reports
 * success as a bool. ConvertToNative goes the other way and throws for any other type. The Java
 * type must match T exactly, so a Java Integer never becomes a double.
 */
using System;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Core.Additions.Internal
{
    public static class AndroidTypeConversion
    {
        public static T ConvertFromNative<T>(this Java.Lang.Object value)
        {
            // Stays at the default value when T is none of the five types or RequireCondition
            // returns null; for example, T = long yields 0.
            T result = default;
            if (typeof(T) == typeof(bool))
            {
                if (value.RequireCondition(v => v is Java.Lang.Boolean, nameof(value), $"Returned value is not of {typeof(bool).Name} type.")
                        != null)
                {
                    // Convert.ChangeType returns an object, which can then be cast to the generic
                    // T; a direct cast from bool to T would not compile.
                    result = (T)Convert.ChangeType(((Java.Lang.Boolean)value).BooleanValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(int))
            {
                if (value.RequireCondition(v => v is Java.Lang.Integer, nameof(value), $"Returned value is not of {typeof(int).Name} type.")
                        != null)
                {
                    // Only a Java.Lang.Integer passes the check, even though the cast is to
                    // Number. For example, Integer(5) gives 5, while a Java Long is not unboxed.
                    result = (T)Convert.ChangeType(((Java.Lang.Number)value).IntValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(float))
            {
                if (value.RequireCondition(v => v is Java.Lang.Float, nameof(value), $"Returned value is not of {typeof(float).Name} type.")
                        != null)
                {
                    result = (T)Convert.ChangeType(((Java.Lang.Number)value).FloatValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(double))
            {
                if (value.RequireCondition(v => v is Java.Lang.Double, nameof(value), $"Returned value is not of {typeof(double).Name} type.")
                        != null)
                {
                    result = (T)Convert.ChangeType(((Java.Lang.Number)value).DoubleValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(string))
            {
                if (value.RequireCondition(v => v is Java.Lang.String, nameof(value), $"Returned value is not of {typeof(string).Name} type.")
                        != null)
                {
                    result = (T)Convert.ChangeType(((Java.Lang.String)value).ToString(), typeof(T));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false with result left at its default when value is null, its Java type differs
        /// from T, or T is not one of the five types. No widening is tried, so a Float with T =
        /// double gives false.
        /// </summary>
        public static bool TryConvertFromNative<T>(this Java.Lang.Object value, out T result)
        {
            result = default;
            if (typeof(T) == typeof(bool) && value is Java.Lang.Boolean)
            {
                result = (T)Convert.ChangeType(((Java.Lang.Boolean)value).BooleanValue(), typeof(T));
                return true;
            }
            else if (typeof(T) == typeof(int) && value is Java.Lang.Integer)
            {
                result = (T)Convert.ChangeType(((Java.Lang.Number)value).IntValue(), typeof(T));
                return true;
            }
            else if (typeof(T) == typeof(float) && value is Java.Lang.Float)
            {
                result = (T)Convert.ChangeType(((Java.Lang.Number)value).FloatValue(), typeof(T));
                return true;
            }
            else if (typeof(T) == typeof(double) && value is Java.Lang.Double)
            {
                result = (T)Convert.ChangeType(((Java.Lang.Number)value).DoubleValue(), typeof(T));
                return true;
            }
            else if (typeof(T) == typeof(string) && value is Java.Lang.String)
            {
                result = (T)Convert.ChangeType(((Java.Lang.String)value).ToString(), typeof(T));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Boxes bool, int, float, double and string into their Java types; any other value is
        /// rejected.
        /// </summary>
        public static Java.Lang.Object ConvertToNative(object value)
        {
            switch (value)
            {
                case bool b:
                    return new Java.Lang.Boolean(b);
                case int i:
                    return new Java.Lang.Integer(i);
                case float f:
                    return new Java.Lang.Float(f);
                case double d:
                    return new Java.Lang.Double(d);
                case string s:
                    return new Java.Lang.String(s);
            }
            // Reached for null and for any other type such as long or decimal, because none of the
            // cases above matches them.
            throw new ArgumentException("Incorrect value type", nameof(value));
        }
    }
}
