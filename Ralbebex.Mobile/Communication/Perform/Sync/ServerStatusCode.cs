/*
 * Status codes a sync server can report; each value is explicit, the values are not in ascending
 * order, and 0 means unknown.
 */
namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public enum ServerStatusCode
    {
        UNKNOWN = 0,
        SYNC_STATUS_INVALID_CENTER = 407,
        SYNC_STATUS_REVISION_MISMATCH = 508,
        SYNC_STATUS_INVALID_USERNAME = 403,
        SYNC_STATUS_INVALID_PASSWORD = 401,
        SYNC_STATUS_USER_LOCKED_OUT = 410,
        WGLN_COMMUNICATION_ERROR = 514,
        WGLN_REJECTED = 515,
        WGLN_GENERAL_ERROR = 516,
        WGLN_NO_VEHICLE_ERROR = 517
    }
}
