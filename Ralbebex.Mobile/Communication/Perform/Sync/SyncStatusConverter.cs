/*
 * Translates a numeric server sync status into the app's status code enum. The integer is first
 * converted to ServerStatusCode, with UNKNOWN given as the fallback. Six server statuses each map
 * to the matching error code that SyncBase has a message for, and every other value, UNKNOWN
 * included, becomes ERROR_FAIL.
 */
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public static class SyncStatusConverter
    {
        public static AefStatusCode GetAefStatusCode(int statusCode)
        {
            var serverStatus = statusCode.ToEnum(ServerStatusCode.UNKNOWN);
            switch (serverStatus)
            {
                case ServerStatusCode.SYNC_STATUS_INVALID_CENTER:
                    return AefStatusCode.ERROR_INVALID_CENTER;
                case ServerStatusCode.SYNC_STATUS_REVISION_MISMATCH:
                    return AefStatusCode.ERROR_REVISION_MISMATCH;
                case ServerStatusCode.SYNC_STATUS_INVALID_USERNAME:
                    return AefStatusCode.ERROR_INVALID_USERNAME;
                case ServerStatusCode.SYNC_STATUS_INVALID_PASSWORD:
                    return AefStatusCode.ERROR_INVALID_PASSWORD;
                case ServerStatusCode.SYNC_STATUS_USER_LOCKED_OUT:
                    return AefStatusCode.ERROR_USER_LOCKED_OUT;
                case ServerStatusCode.WGLN_NO_VEHICLE_ERROR:
                    return AefStatusCode.ERROR_NO_VEHICLE;
                default:
                    return AefStatusCode.ERROR_FAIL;
            }
        }
    }
}
