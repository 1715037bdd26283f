using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Ralbebex.Mobile.Expressions
{
    /// <summary>
    /// Evaluates two sub-expressions and converts the value according to Type, using Culture for
    /// parsing and formatting.
    /// </summary>
    public class FormatExpression : Expression
    {
        protected FormatType Type { get; }
        protected CultureInfo Culture { get; }
        protected Expression Format { get; }
        protected Expression Value { get; }

        /// <summary>
        /// Culture, format and value must be non-null; a null format expression is rejected here,
        /// but the format it evaluates to may be null or empty.
        /// </summary>
        public FormatExpression(FormatType type, CultureInfo culture, Expression format, Expression value)
        {
            this.Type = type;
            this.Culture = culture ?? throw new ArgumentNullException(nameof(culture));
            this.Format = format ?? throw new ArgumentNullException(nameof(format));
            this.Value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public override object Evaluate(dynamic context)
        {
            var format = this.Format.Evaluate(context);
            var val = this.Value.Evaluate(context);

            object result = null;

            // A null value yields null for every FormatType, as does any type not handled in the
            // switch.
            if (val != null)
            {
                switch (this.Type)
                {
                    case FormatType.DateTime:
                        // Without a format the string is parsed leniently with the culture;
                        // otherwise it must match the format exactly.
                        if (string.IsNullOrEmpty(format)) result = DateTime.Parse(val, this.Culture);
                        else result = DateTime.ParseExact(val, format, this.Culture);
                        break;
                    case FormatType.TimeSpan:
                        // The value is first turned into a culture-formatted string so numbers and
                        // strings go through the same parse.
                        result = this.ToTimeSpan(string.Format(this.Culture, "{0}", val), format);
                        break;
                    case FormatType.String:
                        if (val is TimeSpan t) result = this.FormatTimeSpan(t, format);
                        else result = string.Format(this.Culture, string.IsNullOrEmpty(format) ? "{0}" : $"{{0:{format}}}", val);
                        break;
                }
            }

            return result;
        }

        private object FormatTimeSpan(TimeSpan val, dynamic format)
        {
            string s = "hours";
            string m = "minutes";
            string ss = "seconds";
            string dd = "hD";
            string ddm = "mD";

            // Each unit group captures the letters plus any single following separator, so with
            // "hh:mm" the hours group is "hh:" and hD is ":".
            Regex reg = new Regex(@"^(?<" + s + ">(([h]{1,2})|[H]{1,2})(?<" + dd + ">[^A-Za-z0-9])?)?(?<" + m + ">([m]{1,2})(?<" + ddm + ">[^A-Za-z0-9])?)?(?<" + ss + ">([s]{1,2}))?$");
            
            string[] res = new string[3];
            string d0 = string.Empty;
            string d1 = string.Empty;

            if (!string.IsNullOrEmpty(format))
            {
                Match match = reg.Match(format);
                if (match.Success)
                {
                    // These captures only serve as flags marking which units to print; the loop
                    // below overwrites them with digits.
                    res[0] = match.Groups[s].Value;
                    d0 = match.Groups[dd].Value;
                    res[1] = match.Groups[m].Value;
                    d1 = match.Groups[ddm].Value;
                    res[2] = match.Groups[ss].Value;
                }
            }

            // For 3930 seconds with "hh:mm": hours gives "01" leaving 330, minutes gives "05"
            // leaving 30, and seconds is skipped, so the result is "01:05".
            double total = val.TotalSeconds;
            int step = 60 * 60;

            for (int i = 0; i < res.Length; i++)
            {
                if (!string.IsNullOrEmpty(res[i]))
                {
                    // The first requested unit absorbs everything above it, so "mm" alone on 3930
                    // seconds prints "65".
                    int units = (int)(total / step);
                    res[i] = units >= 10 ? units.ToString() : "0" + units.ToString();
                    total -= units * step;
                }
                step /= 60;
            }

            // An empty or unmatched format leaves every part empty and the result is an empty
            // string.
            return res[0] + d0 + res[1] + d1 + res[2];
        }

        private TimeSpan ToTimeSpan(dynamic val, dynamic format)
        {
            // Parsed with this.Culture, the same culture the caller formatted the value with, so
            // decimal separators match.
            var value = double.Parse(val, this.Culture);
            TimeSpan result;

            // A format of "m" with "1.5" gives 90 seconds.
            switch (format as string)
            {
                case "s":
                    result = TimeSpan.FromSeconds(value);
                    break;
                case "m":
                    result = TimeSpan.FromMinutes(value);
                    break;
                case "h":
                    result = TimeSpan.FromHours(value);
                    break;
                case "d":
                    result = TimeSpan.FromDays(value);
                    break;
                default:
                    // Any other format treats the value as a whole number of ticks.
                    result = TimeSpan.FromTicks(long.Parse(val));
                    break;
            }
            return result;
        }

        public override string ToString()
        {
            return string.Format("Format({0}, {1}, {2})", this.Type, this.Value, this.Format);
        }
    }
}
