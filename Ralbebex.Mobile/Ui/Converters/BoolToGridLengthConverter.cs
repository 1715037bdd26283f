/*
 * Turns a bool binding into a Xamarin.Forms GridLength, taking the size and unit from the
 * converter parameter string. True gives a star or auto length, and false collapses to a zero
 * absolute length. Only one-way conversion is supported.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class BoolToGridLengthConverter : IValueConverter
    {
        /// <summary>
        /// Accepts an optional number with a dot or comma as the decimal mark, then an optional
        /// star, such as "2,5*", "3", "*" or an empty string.
        /// </summary>
        string doubleRegexPattern = @"^(?<size>\d+((\.|,)\d+)?)?(?<star>\*?)$";

        private const string SIZE_GROUP = "size";
        private const string STAR_GROUP = "star";

        /// <summary>
        /// Returns the first capture of the named group. Returns null when the group took no part
        /// in the match or the lookup throws.
        /// </summary>
        private static string GetMatchValue( Match match, string namedGroup )
        {
            try
            {
                var group = match.Groups[ namedGroup ];
                if ( group.Success )
                {
                    return group.Captures[ 0 ].Value;
                }
            }
            catch
            { }

            return null;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Match match = Regex.Match( (string)parameter, doubleRegexPattern );

            if ( (bool)value )
            {
                // If parsing fails, size is left at 0, and the return below then turns 0 into 1.
                Double.TryParse( GetMatchValue( match, SIZE_GROUP )?.Replace( ',', '.' ), NumberStyles.Any, CultureInfo.InvariantCulture, out var size );
                // For the parameter "2,5*" the result is size 2.5 with Star. For "*" the size
                // stays 0 and becomes 1 star. For "3", or a parameter that does not match, the
                // unit is Auto.
                var unitType = GetMatchValue( match, STAR_GROUP ) == "*" ? GridUnitType.Star : GridUnitType.Auto;
                return new GridLength( size != 0 ? size : 1, unitType );
            }
            else
            {
                // False ignores the parameter entirely.
                return new GridLength( 0 );
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Only one way bindings are supported with this converter");
        }
    }
}
