/*
 * Defines the settings surface the app reads: whole downloaded sync response objects, and typed
 * options built on the enums in this namespace. Most members are get-only. The sync responses and
 * a few flags such as LogBarcodes also have setters, so any caller holding the interface can
 * replace or toggle them. Strings such as the StopCompletion conditions, cell lines and the Exp
 * settings are handed over raw, and their meaning is left to the code that reads them.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Models;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IConfiguration
	{
		#region Info
		/// <summary>
		/// The info objects are get-only; a caller can read application, device and system details
		/// but can't swap them through this interface.
		/// </summary>
		IApplicationInfo ApplicationInfo { get; }
		IDeviceInfo DeviceInfo { get; }
		ISystemInfo SystemInfo { get; }
		#endregion

		#region MobiLink Configuration

		/// <summary>
		/// Each sync response property holds one whole downloaded object and has a setter, so
		/// assigning a newer response replaces the old reference at once. Most of these types are
		/// also the types that IMLFileSystemService reads and writes to storage.
		/// </summary>
		SyncResponseCfg MlConfiguration { get; set; }
		SyncResponseMasterData MasterData { get; set; }
		SyncResponseServerMetaData ServerData { get; set; }
		SyncResponseModules Modules { get; set; }
		SyncResponseRouteTemplates RouteTemplates { get; set; }
		SyncResponseAssets Assets { get; set; }
		SyncResponsePurposes Purposes { get; set; }
		SyncResponsePurposeCategories PurposeCategories { get; set; }
		SyncResponseReasons Reasons { get; set; }
		SyncResponseDispositions Dispositions { get; set; }
		/// <summary>
		/// The property is named Licenses, but its type is spelled SyncResponseLicences; searches
		/// need both spellings.
		/// </summary>
		SyncResponseLicences Licenses { get; set; }
		SyncResponseRestServices RestServices { get; set; }

		/// <summary>
		/// FormalInspection and DefectPictureRequired can be set, unlike the Dvsc flags below,
		/// which are get-only.
		/// </summary>
		bool FormalInspection { get; set; }
		bool DefectPictureRequired { get; set; }

		bool CanUseDvsc { get; }
		bool EnableDVSCInspection { get; }
		bool DvscChangeVehicle { get; }
		bool EnforcePreTripVehicleSafetyCheck { get; }
		bool UseDvscLogin { get; }
		bool NotDemoModeWithDVSC { get; }

		/// <summary>
		/// Users, ReceiptFormats and Symbologies are whole response objects with setters, like the
		/// group above.
		/// </summary>
		SyncResponseUsers Users { get; set; }
		SyncResponseReceiptFormats ReceiptFormats { get; set; }
		SyncResponseSymbologies Symbologies { get; set; }
		#endregion

		#region Unity Configuration Settings

		#region MobiLink Application

		/* User Interface Settings */
		string T2020ServerUrl { get; }
		bool HOSSSOEnabled { get; }
		string HOSPackageName { get; }

		/* Input Settings */
		bool MessageBoxToneEnabled { get; }

		/* Signature Capture Settings */
		int SignatureStrokeWidth { get; }
		/// <summary>
		/// Typed as SignatureCaptureMode, where None (0) and Disabled (1) are different values, so
		/// a check for capture being off has to decide which one it means.
		/// </summary>
		SignatureCaptureMode SignatureCaptureMode { get; }
		bool SignatureCustomerEnabled { get; }

		/* Log Settings */
		int LogHistoryDays { get; }

		/* Measure Settings */
		bool MetricUnits { get; }

		/* Positioning Services Settings */
		bool GpsEnabled { get; }
		int GpsInterval { get; }
		int GpsConvertUnits { get; }

		/* Application Security Settings */
		bool PasswordRequired { get; }
		int RequiredPasswordLength { get; }
		int PasswordType { get; }
		int PasswordInactivityInterval { get; }
		string GeotabVinSyncUrl { get; }
		bool EnableGeotabVinSync { get; }
		/// <summary>
		/// EnableProductionSSO is the only setter in this security group; SsoEnabled and the SSO
		/// URL and domain are read-only.
		/// </summary>
		bool EnableProductionSSO { get; set; }
		bool SsoEnabled { get; }
		string SsoServiceUrl { get; }
		string SsoDomain { get; }
		bool RememberDriverID { get; }
		string FieldEncryptServiceUrl { get; }
		bool FieldEncryptEnabled { get; }
		string FieldEncryptClientCert { get; }
		/// <summary>
		/// The field-encryption URL, flag, client certificate and password come out as strings and
		/// a bool. IFieldEncryptKeyStore.SetUpEncryptionService takes this whole interface rather
		/// than single values.
		/// </summary>
		string FieldEncryptCertPassword { get; }

		/* Route Update Settings */
		bool PollEnabled { get; }
		/// <summary>
		/// The interval names end in Secs or Sec and their type is int, so under that naming a
		/// value of 90 reads as a minute and a half.
		/// </summary>
		int PollIntervalSecs { get; }
		int PollIntervalStopCompleteSec { get; }
		int RouteRequestTimeOutSecs { get; }
		bool ScanRouteEnabled { get; }
		bool SendReceiptsOnRouteUpdate { get; }
		bool SendSignaturesOnRouteUpdate { get; }
		bool SendImagesOnRouteUpdate { get; }

		/* Route Completion Settings */
		string StartTripOperation { get; }
		/// <summary>
		/// StartTripOperation is a string, while RouteCompleteOperation uses the CompleteOperation
		/// enum, whose zero is None.
		/// </summary>
		CompleteOperation RouteCompleteOperation { get; }
		/// <summary>
		/// The three StopCompletion conditions and StopBeginFormExpression are raw strings; nothing
		/// in this interface parses or checks them.
		/// </summary>
		string StopCompletionOnStopCondition { get; }
		string StopCompletionOnJobCondition { get; }
		string StopCompletionOnItemCondition { get; }
		string StopBeginFormExpression { get; }

		// Status Settings
		ShowExceptionMenu ShowException { get; }
		/// <summary>
		/// ShowException above can hold values past the 0–3 that XML text covers, because
		/// ShowExceptionMenu also defines 4–6, so a switch over it needs a default branch.
		/// ShowSkip's SkipOption puts ShowMenu at 5 where ShowExceptionMenu uses 4, so compare each
		/// setting only against its own type.
		/// </summary>
		MissOption ShowMiss { get; }
		SkipOption ShowSkip { get; }
		MeasureChangeAction MeasureChangeAction { get; }
		decimal MeasureMaximum { get; }
		/// <summary>
		/// TimeBaseAlert has several names per value, so logging this setting's name can show an
		/// alias, for example Late for a stored EarliestLatest (2).
		/// </summary>
		TimeBaseAlert TimeBasedAlert { get; }
		int TimeTolerancePercent { get; }
		int TimeToleranceBase { get; }
		int TimeLimitBase { get; }
		/// <summary>
		/// Start depot, customer stop and final depot arrive actions are three separate settings of
		/// the same ArriveOperation type, so each can differ.
		/// </summary>
		ArriveOperation StartDepoArriveOperation { get; }
		ArriveOperation CustomerStopArriveOperation { get; }
		ArriveOperation FinalDepoArriveOperation { get; }
		ItemCompleteOption ItemCompleteOption { get; }

		// Add Entry Settings
		RouteEntryOption RouteEntryOption { get; }
		/// <summary>
		/// ManualRouteEntry (0–2) is a separate enum from RouteEntryOption above (0–4); both use
		/// zero for Disabled.
		/// </summary>
		ManualRouteEntry ManualRouteEntry { get; }

		/* Application Settings */
		bool EnablePauseStop { get; }
		bool EnableItemRightSwipe { get; }
		bool EnableItemRestore { get; }
		bool EnableItemReopen { get; }
		bool EnableItemCount { get; }
		bool EnableAdjustAfterService { get; }
		bool EnableAdjustByOne { get; }
		bool EnableMissOnEnroute { get; }
		bool CanAbandonRoute { get; }
		bool EnableWarnOutsideGeofence { get; }
		bool EnableGeoStops { get; }
		bool EnableAddRevisitStop { get; }
		bool EnableAddUnplannedStop { get; }
		bool EnableAddPersonalStop { get; }

		/// <summary>
		/// Uses ShowProjectDistance, where 0 is None, 1 kilometres and 2 miles, with several alias
		/// names for each value.
		/// </summary>
		ShowProjectDistance StopShowProjectedDistance { get; }
		CaptureJobServiceTime JobServiceTime { get; }
		/// <summary>
		/// EnableAddBreak is a string, unlike the bool Enable flags around it, so its readers must
		/// interpret its text.
		/// </summary>
		string EnableAddBreak { get; }
		bool EnableAddDriverActivity { get; }
		bool EnableAddJobFunctionality { get; }
		bool EnableAddItem { get; }
		bool EnableForceEndOfTrip { get; }
		bool EnableMWA { get; }
		bool EnableOdometer { get; }
		bool EnableLogoutAfterEOT { get; }
		bool BypassFormsWhenStatusingMultipleItems { get; }

		bool EnforceStopsOrder { get; }
		/// <summary>
		/// Delay and the three odometer setups each have their own enum. OdometerMaxDistance and
		/// MaxTripDistance are doubles whose type fixes no unit.
		/// </summary>
		DelayMode DelaySetup { get; }
		StartOdometer StartOdometerSetup { get; }
		EndOdometer EndOdometerSetup { get; }
		StopOdometer StopOdometerSetup { get; }
		double OdometerMaxDistance { get; }
		double MaxTripDistance { get; }
		/// <summary>
		/// Both are returned as List instances, so the interface itself does not stop a caller from
		/// adding or removing entries.
		/// </summary>
		List<string> OrderListDisplay { get; }
		List<UnplannedStopUiElement> UnplannedStopConfiguration { get; }

		string FlagExp { get; }

		bool EnableInspection { get; }

		bool CaptureEnrouteStatus { get; }

		/* Data Tab Settings */
		string JobCellLine1 { get; }
		/// <summary>
		/// Cell line and optional row settings are strings numbered 1–5 for stop, job and item; the
		/// number is part of each name, so a sixth line needs a new member.
		/// </summary>
		string JobCellLine2 { get; }
		string JobCellLine3 { get; }
		string JobCellLine4 { get; }
		string JobCellLine5 { get; }

		string JobCellMeasure1 { get; }
		string JobCellMeasure1Label { get; }
		bool JobCellWrapText { get; }

		bool NotificationsEnabled { get; }

		/* Item Tab Settings */
		string ItemCellLine1 { get; }
		string ItemCellLine2 { get; }
		string ItemCellLine3 { get; }
		string ItemCellLine4 { get; }
		string ItemCellLine5 { get; }

		string ItemCellMeasure1 { get; }
		string ItemCellMeasure1Label { get; }

		string ItemCellMeasure2 { get; }
		string ItemCellMeasure2Label { get; }

		/* Stop Tab Settings */
		string StopCellLine1 { get; }
		string StopCellLine2 { get; }
		string StopCellLine3 { get; }
		string StopCellLine4 { get; }
		string StopCellLine5 { get; }

		string StopCellTime1 { get; }
		string StopCellTime2 { get; }

		/* Optional Row Settings */
		string StopOptionalRow1 { get; }
		string StopOptionalRow2 { get; }
		string StopOptionalRow3 { get; }
		string StopOptionalRow4 { get; }
		string StopOptionalRow5 { get; }

		string JobOptionalRow1 { get; }
		string JobOptionalRow2 { get; }
		string JobOptionalRow3 { get; }
		string JobOptionalRow4 { get; }
		string JobOptionalRow5 { get; }

		string ItemOptionalRow1 { get; }
		string ItemOptionalRow2 { get; }
		string ItemOptionalRow3 { get; }
		string ItemOptionalRow4 { get; }
		string ItemOptionalRow5 { get; }

		/* Scanning Settings */
		ushort ScanThresholdItemCount { get; }
		/// <summary>
		/// ScanThresholdItemCount above is a ushort, so it ranges from 0 to 65535 and can never be
		/// negative.
		/// </summary>
		bool ScanEnabled { get; }
		bool ModeAllowsScanning { get; }
		bool ScanRequired { get; }
		bool AdditionalPerson { get; }
		string AdditionalPersonMessage { get; }
		bool ScanRequiredPrompt { get; }
		bool StartDepotReconcileScanRequired { get; }
		bool FinalDepotReconcileScanRequired { get; }
		bool GS1ScanRequired { get; }

		/// <summary>
		/// ScanKey returns a ScanKeyConfiguration object rather than a flag.
		/// </summary>
		ScanKeyConfiguration ScanKey { get; }
		bool PairExternalScanner { get; }
		bool AllowCompleteUnfinishedStop { get; }
		bool EnableScanWarnings { get; }
		bool CaptureUnexpectedItems { get; }
		bool ScanDisabledInBackground { get; }


		/* Messaging Application */
		bool EnableTextMessage { get; }
		/// <summary>
		/// CannedMessages uses the master data item type, so its entries have the same shape as
		/// items in MasterData.
		/// </summary>
		List<SyncResponseMasterDataDataSetItem> CannedMessages { get; }

		/* Depot Management Settings */
		bool AutoEnrouteOrArriveOrCompleteEnabled { get; }
		bool EnableAutoArriveAtCustomerStops { get; }
		bool EnableAutoEnrouteNextStop { get; }
		bool AutoArriveEnrouteRequired { get; }
		bool EnableAutoArriveAtDepots { get; }
		/// <summary>
		/// AutoCompleteDistance is a double and the dwell times are ints; no unit is fixed by their
		/// types.
		/// </summary>
		double AutoCompleteDistance { get; }
		bool ForceFinalDepotArrive { get; }
		int AutoCompleteFinalDepotDwellTime { get; }
		bool EnableAutoCompleteCustomerStops { get; }
		bool EnableAutoCompleteDepots { get; }
		bool EnableAutoCompleteFinalDepot { get; }
		int DwellTimeCustomerStops { get; }
		int DwellTimeDepots { get; }

		/* Glympse Settings */
		bool Is2020Mode { get; }
		bool IsDeliveryMode { get; }
		bool IsMerchandiser { get; }
		bool IsDVSC { get; }
		bool IsTrackDriverMode { get; }
		bool IsDemoMode { get; }

		bool GlympseEnabled { get; }
		string GlympseUrl { get; }
		string GlympseKey { get; }
		/// <summary>
		/// Notification timing uses GlympseNotificationType and ETA kind uses GlympseETAType; both
		/// write member text, not digits, to XML.
		/// </summary>
		GlympseNotificationType GlympseNotification { get; }
		/// <summary>
		/// Duration is named in minutes and departure time in seconds, so mixing the two would be
		/// off by a factor of 60.
		/// </summary>
		int GlympseDurationTimeMinutes { get; }
		int GlympseDepartureTimeSeconds { get; }
		GlympseETAType GlympseETA { get; }
		string GlympseInviteMsg { get; }
		string GlympseMissMsg { get; }
		string GlympseSkipMsg { get; }
		/// <summary>
		/// The Exp settings are raw strings, left to their readers to evaluate.
		/// </summary>
		string GlympseMailExp { get; }
		string GlympsePhoneNumExp { get; }
		string GlympseStopDisabledExp { get; }
		bool GlympseEnableDriverName { get; }
		bool GlympseEnableNotificationOnRouteReceive { get; }
		string GlympseMetaData { get; }
		bool GlympseForceServerSMS { get; }
		bool GlympseEnRouteEnabled { get; }

		/* Payment Settings */
		bool PaymentEnabled { get; }
		bool PaymentPartialCreditEnabled { get; }
		bool PaymentAdjustmentsEnabled { get; }
		bool PaymentGroupByProductEnabled { get; }
		bool PaymentMidTripReconcileEnabled { get; }
		bool PaymentEndTripReconcileRequired { get; }
		bool PaymentCashAllowed { get; }
		bool PaymentCheckAllowed { get; }
		bool PaymentCreditAllowed { get; }
		bool PaymentCreditMemoAllowed { get; }
		string PaymentAuthPhoneNum { get; }
		/// <summary>
		/// PaymentDecimalPrecision is a plain int; any range check on it belongs to the code that
		/// reads it.
		/// </summary>
		int PaymentDecimalPrecision { get; }
		bool PaymentBankersRoundingEnabled { get; }

		/* Receipt Settings */
		string ArchiveReceiptAfterService { get; }
		/// <summary>
		/// PrintReceiptAfterService is a bool, while ArchiveReceiptAfterService above is a string.
		/// </summary>
		bool PrintReceiptAfterService { get; }

		bool ReceiptNeedsArchive { get; }
		bool ReceiptHasEndTripPaymentFormat { get; }
		bool ReceiptHasMidDayPaymentFormat { get; }
		bool ReceiptHasStopFormat { get; }

		// Advanced Settings
		string StopPrintReceiptExpr { get; }

		string MobiPrintCompanyCode { get; }


		//VUE/Auth Signer Settings
		bool XrsEnabled { get; }

		/// <summary>
		/// Events are held and sent together at the end of the trip.
		/// </summary>
		bool AccumulateEvents { get; }

		/// <summary>
		/// Uses ConfirmLoadMode, whose default zero is Off.
		/// </summary>
		ConfirmLoadMode ConfirmLoad { get; }

		/* Reconcile Settings */
		bool StartDepotReconciliationRequired { get; }
		bool RequireStartDepotReconcileSync { get; }
		bool EnableStartDepotReconciliationAddItem { get; }
		bool FinalDepotReconciliationRequired { get; }
		bool EnableFinalDepotReconciliationAddItem { get; }
		bool BuildReconcileList { get; }
		bool ReconcileReverseSortOnStart { get; }

		bool StopCollectDepartureTime { get; }
		bool ItemQuantityAlwaysOne { get; }

		/* Advanced Settings */
		int ImageResolution { get; }
		int MaxImagesPerStop { get; }
		int MaxSyncMessageSize { get; }
		bool EnableVoidStops { get; }
		bool DisableVehicleSelect { get; }
		bool EnableVoidStopsSynched { get; }
		bool TripDateEnabled { get; }
		bool DeferRouteUpdates { get; }
		bool ResequenceStops { get; }
		/// <summary>
		/// The member has the same name as its enum type GroupStops; C# allows this and picks the
		/// type or the member from context.
		/// </summary>
		GroupStops GroupStops { get; }

		//localization settings
		string LocStopLabels { get; }
		string LocJobLabels { get; }
		string LocItemLabels { get; }
		string LocInstruction { get; }
		string LocExpression { get; }

		string Joblabel { get; }
		int MaxEntryLength { get; }

		/* Navigation Settings */
		int NavType { get; }
		bool NavAutoOnEnroute { get; }
		string NavigationCustomUrl { get; }
		string NavigationCustomOpenUrl { get; }

		/// <summary>
		/// The default navigation URL is split into separate Android and iOS strings.
		/// </summary>
		string NavigationDefaultAndroidUrl { get; }
		string NavigationDefaultiOSUrl { get; }
		string TileServer { get; }
		bool GetStopLocation { get; }

		/* Prequest */
		CloseByPurpose CloseByPurpose { get; }
		bool CloseByPurposeEnabled { get; }
		bool ParsePurposeOrCustomerEnabled { get; }
		bool ParseLineNumbers { get; }
		string BarcodeFormats { get; }
		/// <summary>
		/// CloseByPurpose above, PreselectPurposeMode here and PurposeGuideBySeq below also share
		/// their names with their enum types.
		/// </summary>
		PreselectPurposeMode PreselectPurposeMode { get; }

		bool ValidateCustomer { get; }
		bool AdHocDepotEnabled { get; }
		bool AdHocDepotArriveEnabled { get; }
		bool AdHocDepotArriveAddItemsEnabled { get; }
		bool AdHocDepotArriveScanRequired { get; }
		bool AdHocDepotDepartEnabled { get; }
		bool AdHocDepotDepartAddItemsEnabled { get; }
		bool AdHocDepotAddRouteEnabled { get; }
		bool AdHocDepotDepartScanRequired { get; }
		bool EarlyArriveEnabled { get; }
		int NumberOfStopsAhead { get; }
		bool BroadcastCompleteMessageEnabled { get; }
		string BroadcastCompleteMessagePrompt { get; }
		bool BroadcastCompleteMessageIncludeImage { get; }
		bool TransferStops { get; }
		bool ValidateVehicle { get; }
		int ValidateVehicleHintLength { get; }

		/// <summary>
		/// EnableAggressiveTones and EnableContinuousScanning have setters, unlike
		/// DisplayTimeAtStop between them.
		/// </summary>
		bool EnableAggressiveTones { get; set; }
		bool DisplayTimeAtStop { get; }
		bool EnableContinuousScanning { get; set; }

		/// <summary>
		/// CreateReconcileItems, PhoneNumberRequired and VerifyPasscodeTimeout can be set; the
		/// timeout is an int whose type fixes no unit.
		/// </summary>
		bool CreateReconcileItems { get; set; }
		bool GeotabEnabled { get; }
		string EndRouteScorecardUrl { get; }
		bool PhoneNumberRequired { get; set; }
		int VerifyPasscodeTimeout { get; set; }

		/// <summary>
		/// External forms settings are a flag and five strings, including separate down and view
		/// URLs.
		/// </summary>
		bool ExternalFormsEnabled { get; }
		string ExternalFormsExpression { get; }
		string ExternalFormsLabel { get; }
		string ExternalFormsPrompt { get; }
		string ExternalFormsURLDown { get; }
		string ExternalFormsURLView { get; }

		bool AllowPartialDelivery { get; }

		bool AuthSignersEnabled { get; }
		bool AuthSignersEmptyAllowsAll { get; }
		bool PurposeFilterByCategory { get; }

		PurposeGuideBySeq PurposeGuideBySeq { get; }

		string EmptyJobLabel { get; }


		/// <summary>
		/// LogBarcodes and the two cart flags are settable, unlike MandatoryBreakExpression below.
		/// </summary>
		bool LogBarcodes { get; set; }
		bool UnloadCartEnabled { get; set; }
		bool LoadCartEnabled { get; set; }
		string MandatoryBreakExpression { get; }

		/// <summary>
		/// A set, so each allowed intent receiver name appears at most once.
		/// </summary>
		HashSet<string> AllowedIntentReceivers { get; }

		/// <summary>
		/// Default recipients and subjects are separate lists; nothing in this interface ties the
		/// nth recipient to the nth subject.
		/// </summary>
		List<string> DefaultTextMessageRecipients { get; }
		List<string> DefaultTextMessageSubjects { get; }
		bool FieldDataDraftMode { get; }
		// No server setting carries these: field-data screens are shown, and the 2020 item filter
		// page offers purposes and item options.
		bool ShowScreens { get; }
		bool ShowPurpose { get; }
		bool IncludeItemOption { get; }
		bool RejectOrder { get; }
		bool EvsanixEnabled { get; }
		bool UseImageStore { get; }
		bool UsewGLNForms { get; }
		bool ADR { get; }
		#endregion

		#endregion
	}
}
