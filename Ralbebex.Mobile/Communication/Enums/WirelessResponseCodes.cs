/*
 * Defines the result codes that replies carry in their Res field, with many alias names, plus
 * helpers that render, parse and test them. Server codes lie below 100, and 901-906 are
 * client-side failures. IsSuccessCode and WGlnCommHelper.IsValidResponse both treat exactly OK (0)
 * and MSG_ATTACHED (9) as success. eAckFCodes numbers the acknowledgement kinds.
 */
using System;

using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Enums
{
    public enum WirelessResponseCodes
    {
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
        /// <summary>
        /// None is 99, not 0, because OK already owns 0.
        /// </summary>
        None = 99,

        // Client-specific codes
        NO_MESSAGE_BODY = 901,
        MESSAGE_EXCEPTION = 902,
        REQUEST_CANCELED = 903,
        REQUEST_TIMEOUT = 904,
        INVALID_DEMO_DATA = 905,
        HTTP_RESPONSE_ERROR = 906,

        // Other names the code uses for the codes above.
        Success = OK, Ok = OK, WR_OK = OK, Normal = OK, OperationSuccess = OK,
        GenerallyUndefinedError = NOT_OK, OperationFailed = NOT_OK, InvalidResponse = NOT_OK,
        VehicleAssignedToAnother = ANOTHER_DEVICE_HAVE_ROUTE,
        InvalidLoginName = DRIVER_NOT_FOUND,
        InvalidPasswordDriver = INVALID_PASSWORD, InvalidCredentials = INVALID_PASSWORD,
        InternalError = INTERNAL_ERROR, WLN_RESPONSE_CODE_ERROR = INTERNAL_ERROR,
        // A phone number accepted with a passcode sent to it (the only valid reply besides OK).
        ConfigurationSuccess = MSG_ATTACHED, NoError = MSG_ATTACHED,
        RES_ERROR_NO_TRUCK_IN_SCAN_ROUTE = PRIMARY_ASSET_NOT_FOUND, InvalidVehicle = PRIMARY_ASSET_NOT_FOUND,
        InvalidOrg = ORGANIZATION_MISMATCH,
        RequestError = ROUTE_NOT_FOUND, WLN_RESPONSE_CODE_NO_CHANGE_IN_ROUTE = ROUTE_NOT_FOUND,
        /// <summary>
        /// These names all equal NO_MESSAGE_BODY (901), so a missing body and lost connectivity
        /// cannot be told apart by code alone.
        /// </summary>
        NoConnection = NO_MESSAGE_BODY, NotConnectedToTheInternet = NO_MESSAGE_BODY,
        CommunicationDeviceNotAvailable = NO_MESSAGE_BODY, WirelessResponseCodeIsOfflineCantCheckAccount = NO_MESSAGE_BODY,
        NotActivated = MESSAGE_EXCEPTION, GenericError = MESSAGE_EXCEPTION,
        AmCanceled = REQUEST_CANCELED, WLN_RESPONSE_CODE_MLX_SYNC_CANCELED = REQUEST_CANCELED,
        AmTimeout = REQUEST_TIMEOUT, WLN_RESPONSE_CODE_TIMEOUT_WAITING_FOR_RESPONSE = REQUEST_TIMEOUT,
        HttpError = HTTP_RESPONSE_ERROR, CommsFail = HTTP_RESPONSE_ERROR,

        // Codes that the server sends and no name above stands for.
        RouteOutOfSync = 25,
        WR_AUTHENTICATION_TOKEN_COULD_NOT_BE_VALIDATED = 34,
        WR_NO_ACCOUNT_FROM_OKTA = 35,
	}

    public static class WirelessResponseCodeUtil
    {
        /// <summary>
        /// Gives the decimal text of the code, for example PASSWORD_EXPIRED gives "19".
        /// </summary>
        public static string ToIntString(this WirelessResponseCodes cmd)
        {
            return Convert.ToString((int)cmd);
        }

        /// <summary>
        /// Delegates to EnumUtil.Parse and passes NOT_OK as the default.
        /// </summary>
        public static WirelessResponseCodes Parse(string str)
        {
			return EnumUtil.Parse<WirelessResponseCodes>(str, WirelessResponseCodes.NOT_OK);
        }

        /// <summary>
        /// True only when the text parses to OK or MSG_ATTACHED. "0" and "9" give true; "1" and
        /// "20" give false.
        /// </summary>
        public static bool IsSuccessCode(string str)
        {
            var code = Parse(str);
            return code == WirelessResponseCodes.OK ||
                   code == WirelessResponseCodes.MSG_ATTACHED;
        }
    }

    public enum eAckFCodes
    {
        DeviceReadRoute = 0,
        DriverReadRoute = 1,
        DeviceReadText = 2,
        DriverReadText = 3,
        DeviceReadDirections = 4,

        // Other names the code uses for the codes above.
        FullPayloadRecieved = DeviceReadRoute,
        ReadRoute = DriverReadRoute,
        ReceivedMessage = DeviceReadText,
        ReadMessage = DriverReadText, OnRead = DriverReadText,
        /// <summary>
        /// NotForDevice is its own value, 5, not an alias, even though it sits among the aliases.
        /// </summary>
        NotForDevice = 5,
    }
    
}
