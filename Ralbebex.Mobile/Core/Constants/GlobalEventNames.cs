/*
 * Collects, as compile-time string constants, the names of the application's events, grouped by
 * area: universal, route polling, device activation, sync, login, errors, driver options, truck
 * inspection, asset life cycle and scan route. Every value in the class is distinct, so a new
 * constant needs an unused string or it will collide with an existing event name. Because these
 * are const fields, C# copies each value into every assembly that references it at compile time. A
 * changed value therefore only takes effect in code rebuilt against it. Several values differ from
 * their field names, as noted below.
 */
namespace Ralbebex.Mobile.Core.Constants
{
    public class GlobalEventNames
    {
        //Universal
        public const string ApplicationStatusEvent = "ApplicationStatus";
        public const string AppThemeChangedEvent = "AppThemeChanged";
        public const string CommMessageReceivedEvent = "CommMessageReceived";

        public const string GeotabVinSyncResponseReceivedEvent = "GeotabVinSyncResponseReceived";
        public const string GeotabVinPreSyncErrorEvent = "GeotabVinPreSyncError";
        public const string GeotabSkipVinSyncEvent = "GeotabSkipVinSync";

        /// <summary>
        /// This field omits the Event suffix, as do ScanRouteSubmitJobs, AdHocDepotRouteUpdate, the
        /// three cart names and ConfigFilesLoadFailure; their values still equal their field names.
        /// </summary>
        public const string TextMessageReceived = "TextMessageReceived";

        public const string BrowserRedirectEvent = "BrowserRedirect";

        //Route Polling
        public const string StartPollingEvent = "StartPolling";
        public const string StopPollingEvent = "StopPolling";
        public const string ImmediatePollingEvent = "ImmediatePolling";
        public const string RouteSubmitRequestEvent = "RouteSubmitRequest";
        public const string RouteReceivedEvent = "RouteReceived";
        public const string RouteRequestTimeOutEvent = "RouteRequestTimeOut";
        public const string RouteRequestFailedEvent = "RouteRequestFailed";
        public const string RouteUpdateAlertEvent = "RouteUpdateAlert";
        /// <summary>
        /// The stored value is "RouteUpdated", so anything matching on the raw string must use that
        /// text rather than the field name.
        /// </summary>
        public const string RouteUpdateEvent = "RouteUpdated";
        public const string RouteNotAvailableEvent = "RouteNotAvailable";
        /// <summary>
        /// The value "RouteUpdateRequest" drops the word Submit that appears in the field name.
        /// </summary>
        public const string RouteSubmitUpdateRequestEvent = "RouteUpdateRequest";
        public const string RouteUpdatePendingEvent = "RouteUpdatePending";
        public const string RouteUpdateAppliedEvent = "RouteUpdateApplied";
        public const string AbandonRouteEvent = "AbandonRoute";
        public const string TripStartedEvent = "TripStarted";
        /// <summary>
        /// TripEnded and TripCompleted are two distinct names, not aliases of one event.
        /// </summary>
        public const string TripEndedEvent = "TripEnded";
        /// <summary>
        /// The field TripCompleteEvent holds "TripCompleted".
        /// </summary>
        public const string TripCompleteEvent = "TripCompleted";
        public const string BreakStartedEvent = "BreakStarted";
        public const string CheckAlertEvent = "CheckAlert";
        public const string StopSequenceUpdateEvent = "StopSequenceUpdate";
        public const string StopSequenceCommitEvent = "StopSequenceCommit";

        //Custom Device Activation
        public const string DeviceActivatedEvent = "DeviceActivated";
        public const string DeviceActivationFailedEvent = "DeviceActivationFailed";

        public const string StartReactivationEvent = "StartReactivation";

        //Sync
        public const string SyncSuccessfulEvent = "SyncSuccessful";
        public const string SyncUnsuccessfulEvent = "SyncUnsuccessful";

        /// <summary>
        /// The value reverses the field's word order: "ResetTime".
        /// </summary>
        public const string TimeResetEvent = "ResetTime";
        public const string DamagedSplashEvent = "DamagedSplash";
        public const string FinalizeSyncEvent = "FinalizeSync";
        public const string DepartureReconcileSyncEvent = "DepartureReconcileSync";
        public const string UpdateDoneSyncEvent = "UpdateDoneSync";
        public const string RouteVerifyEvent = "RouteVerify";

        //LOGIN
        public const string LoginSuccessfulEvent = "LoginSuccessfull";
        /// <summary>
        /// The login and logout success and failure values end in "Successfull" or "Unsuccessfull",
        /// which differs from the field names; any comparison on the raw string must use these
        /// exact values.
        /// </summary>
        public const string LoginUnsuccessfulEvent = "LoginUnsuccessfull";
        public const string LogoutSuccessfulEvent = "LogoutSuccessfull";
        public const string SsoLoginSuccessEvent = "SsoLoginSuccess";
        public const string SsoLogoutSuccessEvent = "SsoLogoutSuccess";
        public const string SsoLogoutFailedEvent = "SsoLogoutFailed";
        public const string SsoPasswordEvent = "SsoPassword";
        public const string PasswordSetEvent = "PasswordSet";
        public const string PasswordResetEvent = "PasswordReset";
        public const string InvalidPasswordEvent = "InvalidPassword";
        public const string InvalidMessageEvent = "InvalidMessage";
        public const string PasswordRequiredEvent = "PasswordRequired";
        public const string AccountLockEvent = "AccountLock";
        public const string PasswordExpiredEvent = "PasswordExpired";

        //Errors
        public const string DefaultErrorMessage = "DefaultError";

        //Driver Options Bulk Update
        public const string AlternateLoginSuccessfulEvent = "AlternateLoginSuccessfulEvent";
        /// <summary>
        /// The two alternate login and logout values keep the word Event inside the string, unlike
        /// most values here.
        /// </summary>
        public const string AlternateLogoutSuccessfulEvent = "AlternateLogoutSuccessfulEvent";
        public const string DriverOptionsUpdateEvent = "DriverOptionsUpdate";

        public const string AuthTicketSuccessfulEvent = "AuthTicketSuccessful";
        public const string AuthTicketUnsuccessfulEvent = "AuthTicketUnsuccessful";

        public const string ImageMediaUploadSuccessfulEvent = "ImageMediaUploadSuccessful";
        public const string ImageMediaUploadUnsuccessfulEvent = "ImageMediaUploadUnsuccessful";

        public const string AutoStatusStartEvent = "AutoStatusStart";
        /// <summary>
        /// The end of the AutoStatus start, end and tick trio is stored as "AutoArriveEnd", not
        /// "AutoStatusEnd".
        /// </summary>
        public const string AutoStatusEndEvent = "AutoArriveEnd";
        public const string AutoStatusTickEvent = "AutoStatusTick";
        public const string PostAutoArriveUpdateEvent = "PostAutoArriveUpdate";
        public const string AutoArriveMultiGeofenceEvent = "AutoArriveMultiGeofence";
        /// <summary>
        /// The three final-depot values spell "Depo", while the field names spell "Depot".
        /// </summary>
        public const string AutoCompleteFinalDepotStartEvent = "AutoCompleteFinalDepoStart";
        public const string AutoCompleteFinalDepotEndEvent = "AutoCompleteFinalDepoEnd";
        public const string AutoCompleteFinalDepotTickEvent = "AutoCompleteFinalDepoTick";
        public const string AutoCompleteStopEvent = "AutoCompleteStop";

        //Truck Inspection
        public const string InspectionRecordReceivedEvent = "InspectionRecordReceived";
        public const string InspectionRecordRequestTimeOutEvent = "InspectionRecordRequestTimeOut";
        /// <summary>
        /// This value and the two asset life-cycle values below include the Event suffix inside the
        /// string.
        /// </summary>
        public const string InspectionRecordUploadReceivedEvent = "InspectionRecordUploadReceivedEvent";
        public const string InspectionFormReceivedEvent = "InspectionFormReceived";

        //Asset LifeCycle Management
        public const string AssetLifeCycleReceivedEvent = "AssetLifeCycleReceivedEvent";
        public const string ReviewLifeCycleReceivedEvent = "ReviewLifeCycleReceivedEvent";

        //Scan Route
        public const string ScanRouteSubmitJobs = "ScanRouteSubmitJobs";
        public const string AdHocDepotRouteUpdate = "AdHocDepotRouteUpdate";

        public const string StopStatusBeginEvent = "StopStatusBegin";
        public const string StopStatusCompleteEvent = "StopStatusComplete";
        public const string StopNavActionDialogEvent = "StopNavActionDialog";

        public const string UnloadCartCompleted = "UnloadCartCompleted";
        public const string LoadingCartStarted = "LoadingCartStarted";
        public const string LoadingCartSuspended = "LoadingCartSuspended";

        public const string MandatoryBreakStartEvent = "MandatoryBreakStart";
        public const string MandatoryBreakStopEvent = "MandatoryBreakStop";

        public const string ConfigFilesLoadFailure = "ConfigFilesLoadFailure";

        public const string ScanViewStateChangeRequestedEvent = "ScanViewStateChangeRequested";
        public const string ReceiptDataReadyEvent = "ReceiptDataReady";
    }
}
