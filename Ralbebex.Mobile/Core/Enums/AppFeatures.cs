/*
 * Names app features and tracked events in one enum. The members up to FT_DVSC_ENABLED take
 * implicit values counting from 0, and the final block is pinned from 64 upward.
 */
namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// Reported event names come from ToString on these members. Renaming a member changes the name
    /// sent to reporting, while reordering does not.
    /// </summary>
    public enum AppFeatures
    {
        /// <summary>
        /// FT_FD_DRAFTS is the first implicit member, so it is 0, and default(AppFeatures) or an
        /// unset field reads as this feature.
        /// </summary>
        FT_FD_DRAFTS,
        FT_DATA_ENCRYPTION,
        FT_GEOTAB,
        FT_GEOTAB_VHCL_PAIRING,
        FT_HOS,
        FT_SECURE_LOGIN,
        FT_MESSAGES,
        FT_EXTERNAL_SCANNER,
        FT_SCAN_ROUTE,

        FT_SSO,
        FT_VALIDATE_VEHICLE,

        FT_LOAD_CART,
        FT_UNLOAD_CART,
        FT_TBASE_ALERTS,
        FT_REQUEST_ROUTE_BY_NAME,
        FT_TRIP_MAX_DIST,
        FT_ODOMETER,
        FT_STOPS_AHEAD,
        FT_GEOSTOP,
        FT_UNPLANNED_STOP,
        FT_BREAK,
        FT_REVISIT_STOP,
        FT_BREAK_MANDATORY,
        FT_PAUSE_STOP,
        FT_WARN_OUTSIDE_GEOFENCE,
        FT_RECONCILE_DEPARTURE,
        FT_RECONCILE_ARRIVAL,
        FT_RECONCILE_ADHOC,
        FT_RECONCILE_BUILD_LIST_DELIVERY,
        FT_RECONCILE_BUILD_LIST_FOOD,
        FT_SCAN_CODE_BYPASS,
        FT_RECEIPTS_LEGACY,
        FT_RECEIPTS_VUE,
        FT_GPS_REPORTING,
        FT_AUTO_NAVIGATE,
        FT_VISUALIZE_ROUTE,
        FT_GLYMPSE,
        FT_SHARE_ROUTE_STATUS,
        FT_EXTERNAL_FORMS,

        /// <summary>
        /// The geosensing members keep counting from the block above, taking the values 39 through
        /// 45.
        /// </summary>
        FT_GEOSENSING_ENROUTE_CUSTOMER,
        FT_GEOSENSING_ARRIVE_CUSTOMER,
        FT_GEOSENSING_ARRIVE_START_DEPOT,
        FT_GEOSENSING_ARRIVE_FINAL_DEPOT,
        FT_GEOSENSING_COMPLETE_CUSTOMER,
        FT_GEOSENSING_COMPLETE_FINAL_DEPOT,
        FT_GEOSENSING_COMPLETE_DEPOT,

        FT_ENFORCE_STOPS_ORDER,
        FT_AUTHORIZED_SIGNERS,
        FT_CONFIRM_LOAD,
        FT_EARLY_ARRIVE,

        FT_ADD_ITEM,
        FT_ADJUST_ITEM,
        FT_CAPTURE_IMAGES,

        FT_REOPEN_ITEMS,
        FT_RESTORE_ITEMS,
        FT_REORDER_STOPS,

        FT_REJECT_ORDER,
        FT_TRANSFER_ORDER,
        FT_CANCEL_ROUTE,

        FT_PAYMENTS,
        FT_VOID_STOP,
        FT_SCANNING,
        FT_APP_MODE,
        FT_DVSC_ENABLED,
        // Values that only callers name.
        StopsReceivedWrapup = 64,
        ForceScanNeeded = 65,
        ReceiptViewed = 66,
        ArriveStartDepot = 67,
        DepartFinalDepot = 68,
        Reconcile = 69,
    }
}
