/*
 * Holds the app's settings in one object. The dependency container injects sync-response objects
 * and service interfaces. The MlConfiguration setter hands the response to a parser that fills the
 * many internal-set properties on this same instance, and the ReceiptFormats setter derives three
 * receipt flags from its list. Expression-bodied members such as the mode flags, UseDvscLogin,
 * UseImageStore and CannedMessages compute their values from other members on every read. They
 * therefore follow later changes to ApplicationInfo, RestServices or MasterData without another
 * parse. Reading any mode-based member before ApplicationInfo is injected fails, and master-data
 * lookups return empty lists until MasterData is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;

namespace Ralbebex.Mobile.Core.Models
{
    /// <summary>
    /// Settings object that the container fills by property injection. Most values are written only
    /// by the parser that runs when MlConfiguration is assigned; derived flags read other members
    /// live on every access.
    /// </summary>
    public class Configuration : IConfiguration
    {
        /// <summary>
        /// Backing field for MlConfiguration, so the getter returns the same response object the
        /// setter last parsed.
        /// </summary>
        SyncResponseCfg _mlConfiguration;
        /// <summary>
        /// Backing field for ReceiptFormats. Inside this class it is written only by the
        /// ReceiptFormats setter, which keeps the three Receipt...Format flags in step with it.
        /// </summary>
        SyncResponseReceiptFormats _receiptFormats;
        /// <summary>
        /// Backing field for Symbologies. It stays null until the getter creates an empty set or
        /// the setter stores a value.
        /// </summary>
        SyncResponseSymbologies _symbologies;

        /// <summary>
        /// Every mode flag below (Is2020Mode, IsDeliveryMode and the rest) dereferences this on
        /// each read, so it must be injected before any of them is used.
        /// </summary>
        [Unity.Dependency]
        public IApplicationInfo ApplicationInfo { get; set; }
        [Unity.Dependency]
        public IDeviceInfo DeviceInfo { get; set; }
        [Unity.Dependency]
        public ISystemInfo SystemInfo { get; set; }

        /// <summary>
        /// The setter does work, so assigning MlConfiguration is what loads the parsed settings.
        /// Reassigning it parses again into this same instance, so set ApplicationInfo and the
        /// other dependencies before it if parsing reads them.
        /// </summary>
        [Unity.Dependency]
        public SyncResponseCfg MlConfiguration
        {
            // Returns the raw response as assigned. The values parsed from it are held in this
            // object's own properties, not in the response.
            get
            {
                return _mlConfiguration;
            }
            set
            {
                // The field is stored before parsing, so any read of MlConfiguration during or
                // after the parse returns the new response.
                _mlConfiguration = value;
                // A new parser is made on every assignment. A null value is still passed to
                // ParseConfig, so what happens on null depends on the parser.
                new ConfigurationParser().ParseConfig(_mlConfiguration, this);
            }
        }

        /// <summary>
        /// Source for GetMasterDataItems and so for CannedMessages. Nothing is cached, so replacing
        /// it changes their results on the next call.
        /// </summary>
        [Unity.Dependency]
        public SyncResponseMasterData MasterData { get; set; }

        [Unity.Dependency]
        public SyncResponseServerMetaData ServerData { get; set; }

        [Unity.Dependency]
        public SyncResponseModules Modules { get; set; }

        [Unity.Dependency]
        public SyncResponseRouteTemplates RouteTemplates { get; set; }

        [Unity.Dependency]
        public SyncResponseAssets Assets { get; set; }

        [Unity.Dependency]
        public SyncResponsePurposes Purposes { get; set; }

        [Unity.Dependency]
        public SyncResponsePurposeCategories PurposeCategories { get; set; }

        [Unity.Dependency]
        public SyncResponseReasons Reasons { get; set; }

        [Unity.Dependency]
        public SyncResponseDispositions Dispositions { get; set; }

        [Unity.Dependency]
        public SyncResponseLicences Licenses { get; set; }

        /// <summary>
        /// UseImageStore reads through this on every access. While it is null, UseImageStore is
        /// false.
        /// </summary>
        [Unity.Dependency]
        public SyncResponseRestServices RestServices { get; set; }

        [Unity.Dependency]
        public SyncResponseUsers Users { get; set; }

        /// <summary>
        /// The setter derives three receipt flags from the list, so they always match the latest
        /// assignment.
        /// </summary>
        [Unity.Dependency]
        public SyncResponseReceiptFormats ReceiptFormats
        {
            get
            {
                return _receiptFormats;
            }

            set
            {
                // The new object is stored before the flags are recomputed, so the getter and the
                // flags describe the same assignment.
                _receiptFormats = value;
                // All three flags are reset first. Without this, a later list that lacks a format
                // would keep the flag from an earlier list. A null or empty list leaves all three
                // false.
                ReceiptHasMidDayPaymentFormat = ReceiptHasEndTripPaymentFormat = ReceiptHasStopFormat = false;
                // HasData is checked before List is touched. A non-null object whose HasData is
                // false is treated the same as null.
                if (_receiptFormats != null && _receiptFormats.HasData)
                {
                    // Example: a list holding one Stop format and one MidDayReconcile format
                    // leaves ReceiptHasStopFormat and ReceiptHasMidDayPaymentFormat true, and
                    // ReceiptHasEndTripPaymentFormat false.
                    foreach (SyncResponseReceiptFormat f in _receiptFormats.List)
                    {
                        // Formats of other types are ignored. Duplicates only set the same flag
                        // again.
                        switch (f.ReceiptFormatType)
                        {
                            // Stop formats set the per-stop receipt flag.
                            case ReceiptFormatType.Stop:
                                ReceiptHasStopFormat = true;
                                break;
                            // EndDayReconcile formats set the flag named for end-trip payment. The
                            // enum name and the flag name differ, so search by both when tracing
                            // this case.
                            case ReceiptFormatType.EndDayReconcile:
                                ReceiptHasEndTripPaymentFormat = true;
                                break;
                            // MidDayReconcile formats set the mid-day payment flag.
                            case ReceiptFormatType.MidDayReconcile:
                                ReceiptHasMidDayPaymentFormat = true;
                                break;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Never returns null. The first read creates an empty set and stores it, so later reads
        /// return the same object.
        /// </summary>
        public SyncResponseSymbologies Symbologies
        {
            get
            {
                // The ??= pattern assigns only while the field is null. After the first read, the
                // same instance comes back until the setter replaces it.
                return _symbologies ?? (_symbologies = new SyncResponseSymbologies());
            }
            set
            {
                // Null is accepted here. The next read then creates and keeps a new empty set.
                _symbologies = value;
            }
        }

        /// <summary>
        /// FormalInspection and DefectPictureRequired have public setters. Code outside this
        /// assembly can change them, unlike the internal-set settings that follow.
        /// </summary>
        public bool FormalInspection { get; set; }

        public bool DefectPictureRequired { get; set; }
        /// <summary>
        /// Internal setters let only code in this assembly write these values. Everywhere else they
        /// are read-only.
        /// </summary>
        public bool NotificationsEnabled { get; internal set; }
        public bool HOSSSOEnabled { get; internal set; }
        /// <summary>
        /// String settings have no initializer, so they stay null until something assigns them.
        /// </summary>
        public String HOSPackageName { get; internal set; }
        public String T2020ServerUrl { get; internal set; }
        public bool MessageBoxToneEnabled { get; internal set; }
        public bool MetricUnits { get; internal set; }
        public int LogHistoryDays { get; internal set; }
        /// <summary>
        /// These mode flags read ApplicationInfo on every access, so they throw if it has not been
        /// injected yet.
        /// </summary>
        public bool Is2020Mode => this.ApplicationInfo.ApplicationMode == ApplicationMode.T2020;
        /// <summary>
        /// Each flag compares ApplicationMode again on every access. A change to
        /// ApplicationInfo.ApplicationMode shows up on the next read without a re-parse.
        /// </summary>
        public bool IsDeliveryMode => this.ApplicationInfo.ApplicationMode == ApplicationMode.DELIVERY;
        public bool IsMerchandiser => this.ApplicationInfo.ApplicationMode == ApplicationMode.MERCHANDISER;
        public bool IsDVSC => this.ApplicationInfo.ApplicationMode == ApplicationMode.DVSC;
        public bool IsTrackDriverMode => this.ApplicationInfo.ApplicationMode == ApplicationMode.TRACKDRIVER;
        /// <summary>
        /// Comes from a separate ApplicationInfo property, not from ApplicationMode, so demo mode
        /// can be combined with any of the modes above.
        /// </summary>
        public bool IsDemoMode => this.ApplicationInfo.IsDemoMode;
        /// <summary>
        /// DVSC features are offered only in delivery and T2020 modes. DVSC mode itself is handled
        /// separately in UseDvscLogin.
        /// </summary>
        public bool CanUseDvsc => (IsDeliveryMode || Is2020Mode);
        /// <summary>
        /// Any missing link in the chain gives false, for example no RestServices or no image
        /// storage service.
        /// </summary>
        public bool UseImageStore => (RestServices?.GetImageStorageService()?.UseImageStore).GetValueOrDefault();
        /// <summary>
        /// Only has an effect through UseDvscLogin when the app is in delivery or T2020 mode. In
        /// DVSC mode the login applies whatever this holds.
        /// </summary>
        public bool EnableDVSCInspection { get; internal set; }
        public bool DvscChangeVehicle { get; internal set; }
        public bool EnforcePreTripVehicleSafetyCheck { get; internal set; }
        /// <summary>
        /// DVSC login applies in DVSC mode, or in delivery or T2020 mode when inspection is turned
        /// on. For example, delivery mode with EnableDVSCInspection false gives false.
        /// </summary>
        public bool UseDvscLogin => (IsDVSC || (CanUseDvsc && EnableDVSCInspection));
        /// <summary>
        /// Example: DVSC mode with demo off gives true, DVSC mode in demo gives false, and delivery
        /// mode gives false whether or not demo is on.
        /// </summary>
        public bool NotDemoModeWithDVSC => IsDVSC && !IsDemoMode;
        public bool GpsEnabled { get; internal set; }
        public int GpsInterval { get; internal set; }
        public int GpsConvertUnits { get; internal set; }
        /// <summary>
        /// The Geotab VIN sync and production SSO settings have public setters, so code outside
        /// this assembly may overwrite what the parser wrote.
        /// </summary>
        public String GeotabVinSyncUrl { get; set; }
        public bool EnableGeotabVinSync { get; set; }
        public bool EnableProductionSSO { get; set; }
        public bool PasswordRequired { get; internal set; }
        public int RequiredPasswordLength { get; internal set; }
        public int PasswordType { get; internal set; }
        public int PasswordInactivityInterval { get; internal set; }
        public Boolean SsoEnabled { get; internal set; }
        public String SsoServiceUrl { get; internal set; }
        public String SsoDomain { get; internal set; }
        public bool RememberDriverID { get; internal set; }
        public int PollIntervalSecs { get; internal set; }
        public int PollIntervalStopCompleteSec { get; internal set; }
        public int RouteRequestTimeOutSecs { get; internal set; }
        public bool ScanRouteEnabled { get; internal set; }
        public bool PollEnabled { get; internal set; }
        public bool SendReceiptsOnRouteUpdate { get; internal set; }
        public bool SendSignaturesOnRouteUpdate { get; internal set; }
        public bool SendImagesOnRouteUpdate { get; internal set; }
        public String StartTripOperation { get; internal set; }
        public CompleteOperation RouteCompleteOperation { get; internal set; }
        public String StopCompletionOnStopCondition { get; internal set; }
        public string StopCompletionOnJobCondition { get; internal set; }
        public string StopCompletionOnItemCondition { get; internal set; }
        public String StopBeginFormExpression { get; internal set; }
        public ItemCompleteOption ItemCompleteOption { get; internal set; }
        public RouteEntryOption RouteEntryOption { get; internal set; }
        public ManualRouteEntry ManualRouteEntry { get; internal set; }
        public ShowExceptionMenu ShowException { get; internal set; }
        public MissOption ShowMiss { get; internal set; }
        public SkipOption ShowSkip { get; internal set; }
        public MeasureChangeAction MeasureChangeAction { get; internal set; }
        public decimal MeasureMaximum { get; internal set; }
        public TimeBaseAlert TimeBasedAlert { get; internal set; }
        public int TimeTolerancePercent { get; internal set; }
        public int TimeToleranceBase { get; internal set; }
        public int TimeLimitBase { get; internal set; }
        public ArriveOperation StartDepoArriveOperation { get; internal set; }
        public ArriveOperation CustomerStopArriveOperation { get; internal set; }
        public ArriveOperation FinalDepoArriveOperation { get; internal set; }
        public Boolean EnablePauseStop { get; internal set; }
        public bool EnableItemRightSwipe { get; internal set; }
        public bool EnableItemRestore { get; internal set; }
        public bool EnableItemReopen { get; internal set; }
        public bool EnableAdjustAfterService { get; internal set; }
        public bool EnableAdjustByOne { get; internal set; }
        public bool EnableMissOnEnroute { get; internal set; }
        public bool CanAbandonRoute { get; internal set; }
        /// <summary>
        /// Unlike its neighbours, this setter is public, so code outside this assembly can switch
        /// the geofence warning on or off.
        /// </summary>
        public bool EnableWarnOutsideGeofence { get; set; }
        public bool EnableGeoStops { get; internal set; }
        public bool EnableAddRevisitStop { get; internal set; }
        public bool EnableAddUnplannedStop { get; internal set; }
        public bool EnableAddPersonalStop { get; internal set; }
        public ShowProjectDistance StopShowProjectedDistance { get; internal set; }
        public CaptureJobServiceTime JobServiceTime { get; internal set; }
        public String EnableAddBreak { get; internal set; }
        public bool EnableAddDriverActivity { get; internal set; }
        public Boolean EnableAddJobFunctionality { get; internal set; }
        public Boolean EnableAddItem { get; internal set; }
        public bool EnableForceEndOfTrip { get; internal set; }
        public bool EnableMWA { get; internal set; }
        public bool EnableLogoutAfterEOT { get; internal set; }
        public bool EnforceStopsOrder { get; internal set; }
        public bool BypassFormsWhenStatusingMultipleItems { get; internal set; }
        public DelayMode DelaySetup { get; internal set; }
        public Boolean EnableOdometer { get; internal set; }
        public StartOdometer StartOdometerSetup { get; internal set; }
        public EndOdometer EndOdometerSetup { get; internal set; }
        public StopOdometer StopOdometerSetup { get; internal set; }
        public double OdometerMaxDistance { get; internal set; }
        public double MaxTripDistance { get; internal set; }
        /// <summary>
        /// These two lists have no initializer, so they are null until assigned. Callers must
        /// handle null as well as empty.
        /// </summary>
        public List<String> OrderListDisplay { get; internal set; }
        public List<UnplannedStopUiElement> UnplannedStopConfiguration { get; internal set; }
        public string FlagExp { get; internal set; }
        /// <summary>
        /// Public setter, so this flag can be changed after parsing by code outside this assembly.
        /// </summary>
        public bool CaptureEnrouteStatus { get; set; }
        public String MandatoryBreakExpression { get; internal set; }
        public bool EnableInspection { get; internal set; }
        /// <summary>
        /// The cell line, measure and optional row strings are stored as given. This class neither
        /// checks nor evaluates them.
        /// </summary>
        public string JobCellLine1 { get; internal set; }
        public string JobCellLine2 { get; internal set; }
        public string JobCellLine3 { get; internal set; }
        public string JobCellLine4 { get; internal set; }
        public string JobCellLine5 { get; internal set; }
        public string JobCellMeasure1 { get; internal set; }
        public string JobCellMeasure1Label { get; internal set; }
        public bool JobCellWrapText { get; internal set; }
        public string ItemCellLine1 { get; internal set; }
        public string ItemCellLine2 { get; internal set; }
        public string ItemCellLine3 { get; internal set; }
        public string ItemCellLine4 { get; internal set; }
        public string ItemCellLine5 { get; internal set; }
        public string ItemCellMeasure1 { get; internal set; }
        public string ItemCellMeasure1Label { get; internal set; }
        public string ItemCellMeasure2 { get; internal set; }
        public string ItemCellMeasure2Label { get; internal set; }
        public string StopCellLine1 { get; internal set; }
        public string StopCellLine2 { get; internal set; }
        public string StopCellLine3 { get; internal set; }
        public string StopCellLine4 { get; internal set; }
        public string StopCellLine5 { get; internal set; }
        public string StopCellTime1 { get; internal set; }
        public string StopCellTime2 { get; internal set; }
        public string StopOptionalRow1 { get; internal set; }
        public string StopOptionalRow2 { get; internal set; }
        public string StopOptionalRow3 { get; internal set; }
        public string StopOptionalRow4 { get; internal set; }
        public string StopOptionalRow5 { get; internal set; }
        public string JobOptionalRow1 { get; internal set; }
        public string JobOptionalRow2 { get; internal set; }
        public string JobOptionalRow3 { get; internal set; }
        public string JobOptionalRow4 { get; internal set; }
        public string JobOptionalRow5 { get; internal set; }
        public string ItemOptionalRow1 { get; internal set; }
        public string ItemOptionalRow2 { get; internal set; }
        public string ItemOptionalRow3 { get; internal set; }
        public string ItemOptionalRow4 { get; internal set; }
        public string ItemOptionalRow5 { get; internal set; }
        /// <summary>
        /// Always true whatever the settings. Use ModeAllowsScanning for the mode check.
        /// </summary>
        public bool ScanEnabled => true;
        /// <summary>
        /// Track-driver mode is the only mode that blocks scanning.
        /// </summary>
        public bool ModeAllowsScanning => !IsTrackDriverMode;
        /// <summary>
        /// The scanning requirement flags are independent of ModeAllowsScanning. They can be true
        /// even in track-driver mode, where that property is false.
        /// </summary>
        public bool ScanRequired { get; internal set; }
        public bool AdditionalPerson { get; internal set; }
        public String AdditionalPersonMessage { get; internal set; }
        public bool ScanRequiredPrompt { get; internal set; }
        public bool StartDepotReconcileScanRequired { get; internal set; }
        public bool FinalDepotReconcileScanRequired { get; internal set; }
        public bool GS1ScanRequired { get; internal set; }
        public ScanKeyConfiguration ScanKey { get; internal set; }
        public bool EnableScanWarnings { get; internal set; }
        public bool PairExternalScanner { get; internal set; }
        public bool AllowCompleteUnfinishedStop { get; internal set; }
        /// <summary>
        /// Private and separate from the public AllowCompleteUnfinishedStop; setting one does not
        /// change the other.
        /// </summary>
        bool _allowCompleteUnfinishedStop { get; set; }
        /// <summary>
        /// ushort limits the threshold to 0 through 65535. The setter is public, unlike most
        /// neighbouring settings.
        /// </summary>
        public ushort ScanThresholdItemCount { get; set; }
        public bool EnableTextMessage { get; internal set; }
        /// <summary>
        /// Builds a new list on every read, so changes to the result are not stored.
        /// </summary>
        public List<SyncResponseMasterDataDataSetItem> CannedMessages => GetMasterDataItems("cannedmessages");
        /// <summary>
        /// True when any one of the five auto arrive, enroute or complete options is on.
        /// EnableAutoCompleteFinalDepot is not part of this check.
        /// </summary>
        public bool AutoEnrouteOrArriveOrCompleteEnabled { get { return EnableAutoArriveAtCustomerStops || EnableAutoArriveAtDepots || EnableAutoCompleteCustomerStops || EnableAutoCompleteDepots || EnableAutoEnrouteNextStop; } }
        /// <summary>
        /// Changing any of the five flags used by AutoEnrouteOrArriveOrCompleteEnabled changes its
        /// result on the next read. AutoArriveEnrouteRequired and ForceFinalDepotArrive are also
        /// left out of that check.
        /// </summary>
        public bool EnableAutoArriveAtCustomerStops { get; internal set; }
        public bool EnableAutoEnrouteNextStop { get; internal set; }
        public bool AutoArriveEnrouteRequired { get; internal set; }
        public bool EnableAutoArriveAtDepots { get; internal set; }
        public bool EnableAutoCompleteCustomerStops { get; internal set; }
        public bool EnableAutoCompleteDepots { get; internal set; }
        public bool EnableAutoCompleteFinalDepot { get; internal set; }
        public bool ForceFinalDepotArrive { get; internal set; }
        public double AutoCompleteDistance { get; internal set; }
        public int AutoCompleteFinalDepotDwellTime { get; internal set; }
        public int DwellTimeCustomerStops { get; internal set; }
        public int DwellTimeDepots { get; internal set; }
        public int SignatureStrokeWidth { get; internal set; }
        public SignatureCaptureMode SignatureCaptureMode { get; internal set; }
        public bool SignatureCustomerEnabled { get; internal set; }
        public bool GlympseEnabled { get; internal set; }
        public String GlympseUrl { get; internal set; }
        public String GlympseKey { get; internal set; }
        public GlympseNotificationType GlympseNotification { get; internal set; }
        public int GlympseDurationTimeMinutes { get; internal set; }
        public int GlympseDepartureTimeSeconds { get; internal set; }
        public GlympseETAType GlympseETA { get; internal set; }
        public String GlympseInviteMsg { get; internal set; }
        public String GlympseSkipMsg { get; internal set; }
        public String GlympseMissMsg { get; internal set; }
        public String GlympseMailExp { get; internal set; }
        public String GlympsePhoneNumExp { get; internal set; }
        public String GlympseStopDisabledExp { get; internal set; }
        public bool GlympseEnableDriverName { get; internal set; }
        public bool GlympseEnableNotificationOnRouteReceive { get; internal set; }
        public String GlympseMetaData { get; internal set; }
        public bool GlympseEnRouteEnabled { get; internal set; }
        public bool PaymentEnabled { get; internal set; }
        public bool PaymentPartialCreditEnabled { get; internal set; }
        public bool PaymentAdjustmentsEnabled { get; internal set; }
        public bool PaymentGroupByProductEnabled { get; internal set; }
        public bool PaymentMidTripReconcileEnabled { get; internal set; }
        public bool PaymentEndTripReconcileRequired { get; internal set; }
        public bool PaymentCashAllowed { get; internal set; }
        public bool PaymentCheckAllowed { get; internal set; }
        public bool PaymentCreditAllowed { get; internal set; }
        public bool PaymentCreditMemoAllowed { get; internal set; }
        public String PaymentAuthPhoneNum { get; internal set; }
        public int PaymentDecimalPrecision { get; internal set; }
        public bool PaymentBankersRoundingEnabled { get; internal set; }
        public String ArchiveReceiptAfterService { get; internal set; }
        public bool ReceiptNeedsArchive { get; internal set; }
        public bool PrintReceiptAfterService { get; internal set; }
        /// <summary>
        /// The ReceiptFormats setter overwrites all three of these flags on every assignment. A
        /// value written here directly lasts only until ReceiptFormats is next set.
        /// </summary>
        public bool ReceiptHasEndTripPaymentFormat { get; internal set; }
        public bool ReceiptHasMidDayPaymentFormat { get; internal set; }
        public bool ReceiptHasStopFormat { get; internal set; }
        public String StopPrintReceiptExpr { get; internal set; }
        public String MobiPrintCompanyCode { get; internal set; }
        public bool XrsEnabled { get; internal set; }
        public bool AccumulateEvents { get; internal set; }
        public ConfirmLoadMode ConfirmLoad { get; internal set; }
        /// <summary>
        /// Finds a master-data set by name, ignoring case through lower-casing both sides. The
        /// first match wins, and the result is a copy of its items. If there is no master data or
        /// no match, the result is an empty list, never null.
        /// </summary>
        public List<SyncResponseMasterDataDataSetItem> GetMasterDataItems(String name)
        {
            // If MasterData or its DataSet is null, the loop is skipped and the method falls
            // through to the empty list at the end.
            if (MasterData != null && MasterData.DataSet != null)
            {
                // Throws on a null name. A set with a null Name throws during the comparison.
                name = name.ToLower();
                // Scans in collection order and returns on the first name match. Later sets with
                // the same name are never reached.
                foreach (var dataSet in MasterData.DataSet)
                {
                    // string.ToLower uses the current culture. Example: "CannedMessages" and a set
                    // named "CANNEDMESSAGES" both become "cannedmessages" and match.
                    if (dataSet.Name.ToLower() == name)
                    {
                        // Throws if the matching set has a null Item collection.
                        return dataSet.Item.ToList();
                    }
                }
            }
            // A new list on every miss as well as every hit, so callers may add to or clear the
            // result without affecting MasterData.
            return new List<SyncResponseMasterDataDataSetItem>();
        }
        /// <summary>
        /// The reconciliation flags are plain stored values. Nothing in this class checks them
        /// against each other or against the depot arrive operations.
        /// </summary>
        public bool StartDepotReconciliationRequired { get; internal set; }
        public bool RequireStartDepotReconcileSync { get; internal set; }
        public bool EnableStartDepotReconciliationAddItem { get; internal set; }
        public bool FinalDepotReconciliationRequired { get; internal set; }
        public bool EnableFinalDepotReconciliationAddItem { get; internal set; }
        public bool BuildReconcileList { get; internal set; }
        public bool ReconcileReverseSortOnStart { get; internal set; }
        public bool StopCollectDepartureTime { get; internal set; }
        public bool ItemQuantityAlwaysOne { get; internal set; }
        /// <summary>
        /// ImageResolution has a public setter, unlike MaxImagesPerStop and MaxSyncMessageSize
        /// beside it.
        /// </summary>
        public int ImageResolution { get; set; }
        public int MaxImagesPerStop { get; internal set; }
        public int MaxSyncMessageSize { get; internal set; }
        public bool EnableVoidStops { get; internal set; }
        public bool DisableVehicleSelect { get; internal set; }
        public bool EnableVoidStopsSynched { get; internal set; }
        public bool TripDateEnabled { get; internal set; }
        public bool DeferRouteUpdates { get; internal set; }
        public bool ResequenceStops { get; internal set; }
        public GroupStops GroupStops { get; internal set; }
        public string LocStopLabels { get; internal set; }
        public string LocJobLabels { get; internal set; }
        public string LocItemLabels { get; internal set; }
        public string LocInstruction { get; internal set; }
        public string LocExpression { get; internal set; }
        public string Joblabel { get; internal set; }
        /// <summary>
        /// Limit of 50 in T2020 mode. In every other mode the value is 0.
        /// </summary>
        public int MaxEntryLength => Is2020Mode ? 50 : 0;
        public int NavType { get; internal set; }
        public bool NavAutoOnEnroute { get; internal set; }
        /// <summary>
        /// The navigation URLs and TileServer have public setters and no initializer, so each is
        /// null until assigned.
        /// </summary>
        public string NavigationCustomUrl { get; set; }
        public string NavigationCustomOpenUrl { get; set; }
        public string NavigationDefaultAndroidUrl { get; set; }
        public string NavigationDefaultiOSUrl { get; set; }
        public string TileServer { get; set; }
        public bool GetStopLocation { get; internal set; }
        /// <summary>
        /// CloseByPurposeEnabled reads this on every access. Setting it to NONE turns that flag
        /// off.
        /// </summary>
        public CloseByPurpose CloseByPurpose { get; internal set; }
        /// <summary>
        /// True for every CloseByPurpose value except NONE.
        /// </summary>
        public bool CloseByPurposeEnabled => CloseByPurpose != CloseByPurpose.NONE;
        /// <summary>
        /// True when customer validation is on or any purpose preselect mode other than NONE is
        /// set.
        /// </summary>
        public bool ParsePurposeOrCustomerEnabled => ValidateCustomer || PreselectPurposeMode != PreselectPurposeMode.NONE;
        public bool ParseLineNumbers { get; internal set; }
        public string BarcodeFormats { get; internal set; }
        /// <summary>
        /// Any value other than NONE makes ParsePurposeOrCustomerEnabled true, even while
        /// ValidateCustomer is false.
        /// </summary>
        public PreselectPurposeMode PreselectPurposeMode { get; internal set; }
        /// <summary>
        /// When true, ParsePurposeOrCustomerEnabled is true whatever PreselectPurposeMode holds.
        /// </summary>
        public bool ValidateCustomer { get; internal set; }
        public bool CaptureUnexpectedItems { get; internal set; }
        public bool ScanDisabledInBackground { get; internal set; }
        public bool AdHocDepotEnabled { get; internal set; }
        public bool AdHocDepotArriveEnabled { get; internal set; }
        public bool AdHocDepotArriveAddItemsEnabled { get; internal set; }
        public bool AdHocDepotArriveScanRequired { get; internal set; }
        public bool AdHocDepotDepartEnabled { get; internal set; }
        public bool AdHocDepotDepartAddItemsEnabled { get; internal set; }
        public bool AdHocDepotAddRouteEnabled { get; internal set; }
        public bool AdHocDepotDepartScanRequired { get; internal set; }
        public bool EarlyArriveEnabled { get; internal set; }
        public bool BroadcastCompleteMessageEnabled { get; internal set; }
        public string BroadcastCompleteMessagePrompt { get; internal set; }
        public bool BroadcastCompleteMessageIncludeImage { get; internal set; }
        public int NumberOfStopsAhead { get; internal set; }
        public bool TransferStops { get; internal set; }
        public bool EnableItemCount { get; internal set; }
        public bool ValidateVehicle { get; internal set; }
        public int ValidateVehicleHintLength { get; internal set; }
        /// <summary>
        /// From here most settings have public setters, so code outside this assembly can change
        /// them after parsing.
        /// </summary>
        public bool EnableAggressiveTones { get; set; }
        public bool DisplayTimeAtStop { get; set; }
        public bool EnableContinuousScanning { get; set; }
        public bool CreateReconcileItems { get; set; }
        public bool GeotabEnabled { get; set; }
        public string EndRouteScorecardUrl { get; set; }
        public bool PhoneNumberRequired { get; set; }
        public int VerifyPasscodeTimeout { get; set; }
        public bool ExternalFormsEnabled { get; set; }
        public string ExternalFormsLabel { get; set; }
        public string ExternalFormsExpression { get; set; }
        public string ExternalFormsPrompt { get; set; }
        public string ExternalFormsURLDown { get; set; }
        public string ExternalFormsURLView { get; set; }
        /// <summary>
        /// Only the URL affects FieldEncryptEnabled. The certificate and password are stored as
        /// given and read by nothing in this class.
        /// </summary>
        public string FieldEncryptServiceUrl { get; set; }
        public string FieldEncryptClientCert { get; set; }
        public string FieldEncryptCertPassword { get; set; }
        /// <summary>
        /// True only for a non-empty URL. Null and "" both give false, and no other field-encrypt
        /// setting is checked.
        /// </summary>
        public bool FieldEncryptEnabled => (FieldEncryptServiceUrl?.Length ?? 0) > 0;
        public bool AllowPartialDelivery { get; set; }
        public bool AuthSignersEnabled { get; set; }
        public bool AuthSignersEmptyAllowsAll { get; set; }
        public bool PurposeFilterByCategory { get; set; }
        public PurposeGuideBySeq PurposeGuideBySeq { get; set; }
        public string EmptyJobLabel { get; set; }
        public bool GlympseForceServerSMS { get; set; }
        public bool LogBarcodes { get; set; }
        public bool LoadCartEnabled { get; set; }
        /// <summary>
        /// Starts as true, unlike the other flags, which default to false.
        /// </summary>
        public bool UnloadCartEnabled { get; set; } = true;
        /// <summary>
        /// No initializer, so the set is null until assigned. Check for null before testing
        /// membership.
        /// </summary>
        public HashSet<string> AllowedIntentReceivers { get; set; }
        /// <summary>
        /// Both lists are null until assigned, and outside this assembly they can only be read,
        /// since the setters are internal.
        /// </summary>
        public List<string> DefaultTextMessageRecipients { get; internal set; }
        public List<string> DefaultTextMessageSubjects { get; internal set; }
        public bool FieldDataDraftMode { get; set; }
        /// <summary>
        /// Like UnloadCartEnabled, these three start as true, so a Configuration that nothing ever
        /// writes to still shows screens, purposes and item options.
        /// </summary>
        public bool ShowScreens { get; set; } = true;
        public bool ShowPurpose { get; set; } = true;
        public bool IncludeItemOption { get; set; } = true;
        /// <summary>
        /// The last settings have internal setters again, so outside this assembly they are
        /// read-only.
        /// </summary>
        public bool RejectOrder { get; internal set; }
        public bool EvsanixEnabled { get; internal set; }
        public bool UsewGLNForms { get; internal set; }
		public bool ADR { get; internal set; }
    }
}
