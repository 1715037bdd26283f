/*
 * Holds the Geotab key names and a regex that splits a query string into key/value pairs.
 */
namespace Ralbebex.Mobile.Communication.Constants
{
    // Build-time constants for Geotab strings

    public class GeotabConstants
    {
        public const string GROUP_KEY = "DictKey";
        public const string GROUP_VALUE = "DictValue";
        /// <summary>
        /// Each match takes a key of letters, an optional "=", a value and an optional "&amp;". For
        /// "vin=ABC1&amp;", DictKey is "vin" and DictValue is "ABC1". The commas inside the
        /// brackets are matched literally.
        /// </summary>
        public const string URL_REGEX = @"(?<" + GROUP_KEY + @">[A-Z,a-z]*)\=?(?<" + GROUP_VALUE + @">[@,a-z,A-Z,0-9,_,.}]*)([&])?";
        public const string NONE = "(none)";
        public const string SSO = "sso";
        public const string VIN = "vin";
        public const string USERNAME = "username";
        public const string ORGID = "orgid";
        public const string AUTHTOKEN = "authtoken";
    }
}
