/*
 * Wraps the framework parse methods so that any failure, whether bad format, null input or
 * overflow, returns zero instead of throwing, which makes a failed parse look the same as a real
 * zero.
 */
using System.Globalization;
using System;

namespace Ralbebex.Mobile.Expressions
{
    public class NumberUtil
    {
        public static decimal ParseDecimal(string s, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                return decimal.Parse(s, style, provider);
            }
            catch
            {
                return decimal.Zero;
            }
        }
        public static double ParseDouble(string s, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                return double.Parse(s, style, provider);
            }
            catch
            {
                return (double)0;
            }
        }
        public static int ParseInt(string s, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                // With a style that allows a decimal point, "3.0" parses as 3, while "3.5" has
                // nonzero fractional digits, throws, and so returns 0.
                return int.Parse(s, style, provider);
            }
            catch
            {
                return (int)0;
            }
        }
    }
}
