using System;

using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Enums
{
    public enum WirelessResponseCodes
    {
        /// <summary>
        /// Values 0 to 99 are returned by the server; 901 and above are produced only on the
        /// client.
        /// </summary>
        OK = 0,
        NOT_OK = 1,
        ANOTHER_DEVICE_HAVE_ROUTE = 2,
        DEVICE_NOT_ACTIVE = 3,
        DEVICE_NOT_FOUND = 4,
        DRIVER_NOT_FOUND = 5,
        INVALID_PASSWORD = 6,
        EXCEED_LICENSE = 7,
        INTERNAL_ERROR = 8,
        MSG_ATTACHED = 9,
        PRIMARY_ASSET_NOT_FOUND = 10,
        SECONDARY_ASSET_NOT_FOUND = 11,
        INVALID_MESSAGE_SYNTAX = 12,
        ORGANIZATION_MISMATCH = 13,
        ROUTE_NOT_FOUND = 14,
        PASSWORD_REQUIRED = 15,
        ACCOUNT_LOCK = 16,
        PASSWORD_SET = 17,
        PASSWORD_RESET = 18,
        PASSWORD_EXPIRED = 19,
        SESSION_TIMEOUT = 20,
        SESSION_FAILURE = 21,
        ORDER_NOT_FOUND = 22,
        ORDER_BAD_STATE = 23,
        INVALID_RIGHTS = 24,
        DRIVER_LOGGED_IS_DIFFERENT_THAN_REQUEST_ID = 30,
        ORG_IN_AUTHENTICATION_DOES_NOT_MATCH_REQUEST = 31,
        SUBORG_CANNOT_BE_FOUND = 32,
        DRIVER_CANNOT_BE_ADDED = 33,
        None = 99,

        // Client-specific codes
        NO_MESSAGE_BODY = 901,
        MESSAGE_EXCEPTION = 902,
        REQUEST_CANCELED = 903,
        REQUEST_TIMEOUT = 904,
        INVALID_DEMO_DATA = 905,
        HTTP_RESPONSE_ERROR = 906,
	}

    public static class WirelessResponseCodeUtil
    {
        public static string ToIntString(this WirelessResponseCodes cmd)
        {
            return Convert.ToString((int)cmd);
        }

        public static WirelessResponseCodes Parse(string str)
        {
			// Unparseable text maps to NOT_OK, so it never counts as success.
			return EnumUtil.Parse<WirelessResponseCodes>(str, WirelessResponseCodes.NOT_OK);
        }

        /// <summary>
        /// Same success rule as WGlnCommHelper.IsValidResponse: OK or MSG_ATTACHED.
        /// </summary>
        public static bool IsSuccessCode(string str)
        {
            var code = Parse(str);
            return code == WirelessResponseCodes.OK ||
                   code == WirelessResponseCodes.MSG_ATTACHED;
        }
    }

    /// <summary>
    /// Values are sent as numbers, so their order is fixed.
    /// </summary>
    public enum eAckFCodes
    {
        DeviceReadRoute = 0,
        DriverReadRoute = 1,
        DeviceReadText = 2,
        DriverReadText = 3,
        DeviceReadDirections = 4,
    }
    
}
