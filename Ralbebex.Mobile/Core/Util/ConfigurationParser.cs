/*
 * Reads the string settings of a sync response and writes typed values onto the app's
 * Configuration object. ParseConfig stores the response and the target in two shared properties,
 * then runs a fixed chain of Set* steps. Each step reads SyncConfig and assigns a group of Config
 * fields through small parse helpers that fall back to defaults on missing or unparsable text.
 * ParseFoodPassThruConfig runs a subset of those steps against an IConfiguration. Some steps also
 * push values straight into resolved services such as the scanning service, and some derived flags
 * rely on fields set earlier in the same step, so the order of assignments matters.
 */
namespace Ralbebex.Mobile.Core.Util
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using GARVEVEX.Foundation.Core.Interfaces;
    using GARVEVEX.Foundation.Core.UnityExt;
    using GARVEVEX.Foundation.Core.Utils;
    using GARVEVEX.Foundation.Scanning.Enums;
    using GARVEVEX.Foundation.Scanning.Interfaces;
    using Ralbebex.Mobile.Core.Enums;
    using Ralbebex.Mobile.Core.Interfaces;
    using Ralbebex.Mobile.Core.Messages;
    using Ralbebex.Mobile.Core.Models;

    /// <summary>
    /// Config and SyncConfig are the shared state. An entry point assigns both, and then each Set*
    /// step reads SyncConfig and writes Config. The steps take no parameters, so they work only
    /// after an entry point has set both properties.
    /// </summary>
    public class ConfigurationParser
    {
        /// <summary>
        /// Lower bounds in seconds, enforced by the four-argument ParseInt. The polling constant is
        /// also the unit for several defaults: the GPS default is 2 * 60 = 120 seconds and the
        /// polling default is 3 * 60 = 180.
        /// </summary>
        protected const int MIN_POLLING_INTERVAL_SECS = 60;
        protected const int MIN_ROUTE_REQUEST_TIMEOUT_SECS = 60;
        protected const int MIN_GPS_INTERVAL_SECS = 60;

        private const string ITEM_SCAN_KEY_PREFIX = "@item.";

        /// <summary>
        /// Target written by the Set* steps; assigned by ParseConfig or ParseFoodPassThruConfig
        /// before any step runs.
        /// </summary>
        protected Configuration Config { get; set; }

        /// <summary>
        /// Source response read by the Set* steps. FixDemoData may rewrite one of its fields, and
        /// because this is the caller's object the change outlives the parse.
        /// </summary>
        protected SyncResponseCfg SyncConfig { get; set; }

        /// <summary>
        /// Reads only appMode and touches no shared state, so it can be called on its own.
        /// EnumUtil.Parse gets DELIVERY as the fallback for text that names no ApplicationMode
        /// value.
        /// </summary>
        public ApplicationMode ParseAppMode(SyncResponseCfg syncConfig)
        {
            return EnumUtil.Parse(syncConfig.appMode, ApplicationMode.DELIVERY);
        }

        public void ParseConfig(SyncResponseCfg syncConfig, Configuration config)
        {
            // A null response leaves Config untouched, and SyncConfig and Config keep whatever a
            // previous call left in them.
            if (syncConfig == null)
            {
                return;
            }

            // Both properties are assigned before any step runs, since every step reads them.
            SyncConfig = syncConfig;
            Config = config;
            // Runs before every other step, so all of them see the response as corrected.
            FixDemoData();
            SetGeneralOptions();
            SetGpsOptions();
            SetLoginOptions();
            SetEncryptionOptions();
            SetPollingOptions();
            // Reads Config.Is2020Mode, which none of these steps assign, so that mode must already
            // be set on the Configuration passed in.
            SetRoutingOptions();
            SetOdometerOptions();
            SetInspectionOptions();
            SetOptionalRowOptions();
            SetItemListViewCellOptions();
            SetJobListViewCellOptions();
            SetStopListViewCellOptions();
            SetItemRightSwipe();
            SetScanOptions();
            SetTextMessageConfig();
            SetAutoArriveOptions();
            SetGlympseOptions();
            SetPaymentOptions();
            SetReceiptOptions();
            SetXrsOptions();
            SetReconciliationOptions();
            SetCameraResolution();
            SetImageCapture();
            SetDvirOptions();
            SetSignatureOptions();
            SetLocationInstructionOptions();
            SetNavigationOptions();
            SetJobLabel();
            SetAdHocDepotOptions();
            SetMessageBroadcastingOptions();
            SetTelematicsOptions();
            SetPhoneNumberOptions();
            SetExternalFormsOptions();
            SetAuthorizedSignersOptions();
            SetPurposeOptions();
            SetMiscDeliverAndFoodOptions();
            SetSymbologies();
        }

        /// <summary>
        /// Applies a subset of the steps ParseConfig runs. Fields that belong to skipped steps keep
        /// whatever the configuration already held.
        /// </summary>
        public void ParseFoodPassThruConfig(SyncResponseCfg syncConfig, IConfiguration iconfig)
        {
            // The cast yields null for any IConfiguration that is not a Configuration, and the
            // method then does nothing.
            var config = iconfig as Configuration;

            if (syncConfig != null && config != null)
            {
                this.SyncConfig = syncConfig;
                this.Config = config;
                this.SetMessageBroadcastingOptions();
                this.SetStopListViewCellOptions();
                this.SetOptionalRowOptions();
                this.SetItemListViewCellOptions();
                this.SetItemRightSwipe();
                // Called directly because this path skips SetGeneralOptions, which normally
                // applies the continuous-scan setting.
                this.SetContinuousScan();
                this.SetNavigationOptions();
                // FlagExp is normally set inside SetRoutingOptions; this path does not run that
                // step, so it copies this one field here.
                this.Config.FlagExp = this.GetConfigStr(this.SyncConfig.flagexp);

                this.SetDvirOptions();

                this.SetMiscDeliverAndFoodOptions();
                this.SetSymbologies();
            }
        }

        protected void SetGeneralOptions()
        {
            Config.HOSSSOEnabled = ParseBool(SyncConfig.hossso);
            Config.HOSPackageName = GetConfigStr(SyncConfig.hospackagename);
            Config.T2020ServerUrl = GetConfigStr(SyncConfig.t2020serverurl);
            // Set to true unconditionally; no response field controls it.
            Config.MessageBoxToneEnabled = true;
            Config.SignatureStrokeWidth = ParseInt(SyncConfig.signatureStrokeWidth, 4);
            // When metricunits is missing or empty, the device's current region decides. Any
            // non-empty value goes through ParseBool, so "0" forces non-metric units.
            Config.MetricUnits = ParseBool(SyncConfig.metricunits, defaultValue: Config.DeviceInfo.CurrentRegion.IsMetric);
            Config.NotificationsEnabled = ParseBool(SyncConfig.notifications);
            Config.EnableAggressiveTones = ParseBool(SyncConfig.aggressiveTones);

            int histDays = ParseInt(SyncConfig.logHistoryDays, 7);
            // A zero or negative count is stored as int.MaxValue. For example, a missing value
            // gives 7, "0" gives int.MaxValue and "30" gives 30.
            Config.LogHistoryDays = (histDays > 0) ? histDays : int.MaxValue;

            // Entries are split on commas or semicolons, then trimmed and lower-cased. The HashSet
            // merges entries that differ only in case or spacing, so "Ab.c; ab.c" yields the
            // single entry "ab.c". A null or empty setting gives an empty set.
            Config.AllowedIntentReceivers = string.IsNullOrEmpty(SyncConfig.allowedIntentReceivers) ?
                new HashSet<string>() :
                new HashSet<string>(
                    from ir in SyncConfig.allowedIntentReceivers.Split(new[] { ',', ';' }).Distinct()
                    select ir.Trim().ToLower());

            Config.FieldDataDraftMode = ParseBool(SyncConfig.fieldDataDraftMode);
            Config.UsewGLNForms = ParseBool(SyncConfig.usewGLNForms);
            Config.ADR = ParseBool(SyncConfig.adr);
            SetContinuousScan();
        }

        private void SetContinuousScan()
        {
            Config.EnableContinuousScanning = ParseBool(SyncConfig.continuousScan);
            // Besides storing the flag, pushes it to the resolved scanning service, so scanning
            // behaviour follows the new value right away.
            Resolver.Resolve<IScanningService>().ContinuousScanning = Config.EnableContinuousScanning;
        }

        private void SetItemRightSwipe()
        {
            // Defaults to on when the setting is absent.
            Config.EnableItemRightSwipe = ParseBool(SyncConfig.itemRightSwipe, defaultValue: true);
        }

        protected void SetDvirOptions() 
        {
            // FormalInspection and DvscChangeVehicle default to true when absent; the other two
            // default to false.
            Config.FormalInspection = ParseBool(SyncConfig.formalinspection, defaultValue: true);
            Config.EnableDVSCInspection = ParseBool(SyncConfig.dvscCheckVehicle);
            Config.DvscChangeVehicle = ParseBool(SyncConfig.dvscChangeVehicle, defaultValue: true);
            Config.EnforcePreTripVehicleSafetyCheck = ParseBool(SyncConfig.dvscEnforcePreTripCheck);
        }

        protected void SetGpsOptions()
        {
            Config.GpsEnabled = ParseBool(SyncConfig.gps, defaultValue: true);
            // A missing or unparsable gpsivl gives 120 seconds. A parsed value under 60, such as
            // "30", is raised to 60 and a warning is logged.
            Config.GpsInterval = ParseInt(SyncConfig.gpsivl, defaultValue: 2 * MIN_POLLING_INTERVAL_SECS, minValue: MIN_GPS_INTERVAL_SECS, info: "GPS polling interval");
            // Defaults to 1000000 when the setting is missing or not an integer.
            Config.GpsConvertUnits = ParseInt(SyncConfig.gpsconvertunits, 1000000);
        }

        protected void SetLoginOptions()
        {
            Config.PasswordRequired = ParseBool(SyncConfig.loginauth);
            // The minimum length defaults to 8 and the inactivity timeout two lines down defaults
            // to 300 seconds; both fall back to these values when the text is not an integer.
            Config.RequiredPasswordLength = ParseInt(SyncConfig.loginpasswordminlength, defaultValue: 8);
            Config.PasswordType = ParseInt(SyncConfig.loginpasswordtype);
            Config.PasswordInactivityInterval = ParseInt(SyncConfig.loginauthtimeout, 300);
            Config.GeotabVinSyncUrl = SyncConfig.geotabVINSyncUrlTemplate;
            Config.EnableGeotabVinSync = ParseBool(SyncConfig.geotabVINSync);
            Config.EnableProductionSSO = ParseBool(SyncConfig.enableProductionSSO);
            // A URL that does not start with "http" in any case is logged and replaced by empty,
            // so the next line leaves SSO disabled. A missing URL disables it as well.
            Config.SsoServiceUrl = TrimAndValidateURL("ssoServiceUrl", SyncConfig.ssoServiceUrl);
            Config.SsoEnabled = !string.IsNullOrEmpty(Config.SsoServiceUrl);
            string ssoDomain = TrimConfigStr(SyncConfig.ssoDomain);
            // Makes the domain begin with "@": "abc" becomes "@abc" and "@abc" stays as is. An
            // empty or whitespace-only value stays empty.
            if (!string.IsNullOrEmpty(ssoDomain) && !ssoDomain.StartsWith("@"))
            {
                Config.SsoDomain = "@" + ssoDomain;
            }
            else
            {
                Config.SsoDomain = ssoDomain;
            }
            Config.RememberDriverID = ParseBool(SyncConfig.rememberDriverId);
        }

        protected void SetEncryptionOptions()
        {
            // The fixed service path is appended to any non-null base, even an empty one; only a
            // null base leaves the URL null. The certificate and password are copied as given.
            Config.FieldEncryptServiceUrl = SyncConfig.fieldEncryptServiceUrl != null ? SyncConfig.fieldEncryptServiceUrl + "/GlnKeyService/FieldCryptoService.ashx" : null;
            Config.FieldEncryptClientCert = SyncConfig.fieldEncryptClientCert;
            Config.FieldEncryptCertPassword = SyncConfig.fieldEncryptPassword;
        }

        protected void SetPollingOptions()
        {
            Config.PollEnabled = ParseBool(SyncConfig.pollenabled, defaultValue: true);
            // Defaults to 180 seconds with a floor of 60. A value below the floor is raised and
            // logged, so "45" becomes 60.
            Config.PollIntervalSecs = ParseInt(SyncConfig.pollivl, defaultValue: 3 * MIN_POLLING_INTERVAL_SECS, minValue: MIN_POLLING_INTERVAL_SECS, info: "Polling interval");
            // No floor applies here; a missing value gives 0.
            Config.PollIntervalStopCompleteSec = ParseInt(SyncConfig.pollintervalstopcomplete);
            // The route request timeout defaults to 120 seconds and is held to the same 60-second
            // floor.
            Config.RouteRequestTimeOutSecs = ParseInt(SyncConfig.rrtout, defaultValue: 2 * MIN_POLLING_INTERVAL_SECS, minValue: MIN_ROUTE_REQUEST_TIMEOUT_SECS, info: "Route request timeout");
            Config.SendReceiptsOnRouteUpdate = ParseBool(SyncConfig.sendreceiptsonrouteupdate);
            Config.SendSignaturesOnRouteUpdate = ParseBool(SyncConfig.sendsignaturesonrouteupdate);
            Config.SendImagesOnRouteUpdate = ParseBool(SyncConfig.sendImagesOnRouteUpdate);
        }

        protected void SetRoutingOptions()
        {
            // Kept as a string; a missing value becomes "0".
            Config.StartTripOperation = GetConfigStr(SyncConfig.starttrip, defaultStr: "0");
            Config.CaptureEnrouteStatus = ParseBool(SyncConfig.captureEnroute, defaultValue: true);
            Config.RouteCompleteOperation = ParseEnum(SyncConfig.cmpop, CompleteOperation.CompleteJob);
            Config.JobServiceTime = ParseEnum(SyncConfig.captureJobServiceTime, CaptureJobServiceTime.Disabled);
            Config.StopCompletionOnStopCondition = TrimConfigStr(SyncConfig.cmpStopCond);
            Config.StopCompletionOnJobCondition = TrimConfigStr(SyncConfig.cmpJobCond);
            Config.StopCompletionOnItemCondition = TrimConfigStr(SyncConfig.cmpItemCond);
            Config.ItemCompleteOption = ParseEnum(SyncConfig.itemcompleteopt, ItemCompleteOption.Close);
            Config.RouteEntryOption = ParseEnum(SyncConfig.routeentryoption, RouteEntryOption.Select);
            Config.ManualRouteEntry = ParseEnum(SyncConfig.manualRouteEntry, ManualRouteEntry.Disabled);
            Config.ShowException = ParseEnum(SyncConfig.excop, ShowExceptionMenu.None);
            Config.ShowMiss = ParseEnum(SyncConfig.missop, MissOption.None);
            // In 2020 mode skipop is ignored and skipping is always StopAndJob. Otherwise skipop
            // is parsed with None as the fallback.
            Config.ShowSkip = Config.Is2020Mode ? SkipOption.StopAndJob : ParseEnum(SyncConfig.skipop, SkipOption.None);
            Config.MeasureChangeAction = ParseEnum(SyncConfig.mca, MeasureChangeAction.None);
            // The default cap depends on the mode: 10000 in 2020 mode, int.MaxValue otherwise. A
            // parsable value overrides either.
            Config.MeasureMaximum = ParseInt(SyncConfig.measureMaximum, Config.Is2020Mode ? 10000 : int.MaxValue);
            Config.EnableWarnOutsideGeofence = ParseBool(SyncConfig.warnOutsideGeofence);
            Config.TimeBasedAlert = ParseEnum(SyncConfig.tbalert, TimeBaseAlert.None);
            Config.TimeTolerancePercent = ParseInt(SyncConfig.timetolper);
            Config.TimeToleranceBase = ParseInt(SyncConfig.timetol);
            Config.TimeLimitBase = ParseInt(SyncConfig.timelmt);
            Config.ScanRouteEnabled = ParseBool(SyncConfig.scanOrdersToBuildRoute);
            Config.StartDepoArriveOperation = ParseEnum(SyncConfig.arriveopstart, ArriveOperation.NoAction);
            Config.CustomerStopArriveOperation = ParseEnum(SyncConfig.arriveopcust, ArriveOperation.NoAction);
            Config.FinalDepoArriveOperation = ParseEnum(SyncConfig.arriveopfinal, ArriveOperation.NoAction);
            Config.EnablePauseStop = ParseBool(SyncConfig.pausestop);
            Config.EnableItemRestore = ParseBool(SyncConfig.allowitemrestore);
            Config.EnableItemReopen = ParseBool(SyncConfig.allowitemreopen);
            Config.EnableAdjustAfterService = ParseBool(SyncConfig.allowadjafterservice);
            Config.EnableAdjustByOne = ParseBool(SyncConfig.adjustbyone);
            Config.EnableItemCount = ParseBool(SyncConfig.itemCountView);
            Config.EnableMissOnEnroute = ParseBool(SyncConfig.allowmissonenroute);
            Config.CanAbandonRoute = ParseBool(SyncConfig.abandonroute);

            Config.EnableGeoStops = ParseBool(SyncConfig.geo);
            Config.EnableAddRevisitStop = ParseBool(SyncConfig.erv);
            Config.EnableAddUnplannedStop = ParseBool(SyncConfig.eaus);
            Config.EnableAddPersonalStop = ParseBool(SyncConfig.eaoff);
            Config.StopShowProjectedDistance = ParseEnum(SyncConfig.dist, ShowProjectDistance.InKilometers);
            // Kept as a digit string rather than parsed. The default "00000" contains no '1',
            // which matters for EnableAddDriverActivity below.
            Config.EnableAddBreak = GetConfigStr(SyncConfig.eab, "00000");
            Config.EnableAddJobFunctionality = ParseBool(SyncConfig.eaj);
            Config.EnableAddItem = ParseBool(SyncConfig.supportadditem);
            Config.EnableForceEndOfTrip = ParseBool(SyncConfig.forceeot);
            Config.EnableMWA = ParseBool(SyncConfig.mwa);
            Config.EnableLogoutAfterEOT = ParseBool(SyncConfig.eotlogout);
            Config.EnforceStopsOrder = ParseBool(SyncConfig.enforceStopsOrder);
            Config.BypassFormsWhenStatusingMultipleItems = ParseBool(SyncConfig.bypassFormsForMultipleItems, defaultValue: true);
            Config.DelaySetup = ParseEnum(SyncConfig.delay, DelayMode.None);
            // -1 is the default when maxtripdist is missing or unparsable.
            Config.MaxTripDistance = ParseDouble(SyncConfig.maxtripdist, defaultValue: -1);
            Config.FlagExp = GetConfigStr(SyncConfig.flagexp);
            Config.OrderListDisplay = ParseOrderListDisplay();
            Config.UnplannedStopConfiguration = ParseUnplannedStopConfiguration();

            // Built from two fields assigned above, so it must stay after them. Any '1' anywhere
            // in EnableAddBreak counts, so "00100" enables it; a true personal-stop flag enables
            // it even with "00000".
            Config.EnableAddDriverActivity = Config.EnableAddPersonalStop || Config.EnableAddBreak.Contains("1");
            Config.StopCollectDepartureTime = ParseBool(SyncConfig.collectstopdepart);
            Config.ItemQuantityAlwaysOne = ParseBool(SyncConfig.itemqtyone);
            Config.EnableVoidStops = ParseBool(SyncConfig.enablevoidstops);
            Config.EnableVoidStopsSynched = ParseBool(SyncConfig.enablevoidstopssynced);
            Config.DisableVehicleSelect = ParseBool(SyncConfig.disableVehicleSelect);
            Config.GroupStops = ParseEnum(SyncConfig.groupstops, GroupStops.Disabled);
            Config.ResequenceStops = ParseBool(SyncConfig.resequenceStops);
            Config.TripDateEnabled = ParseBool(SyncConfig.tripdate);
            // Defaults to true when the setting is absent, as does AllowPartialDelivery below.
            Config.DeferRouteUpdates = ParseBool(SyncConfig.deferRouteUpdates, defaultValue: true);
            Config.GetStopLocation = ParseBool(SyncConfig.getstoploc);
            Config.EarlyArriveEnabled = ParseBool(SyncConfig.arrearly);
            Config.NumberOfStopsAhead = ParseInt(SyncConfig.stopsToDisplay);
            Config.TransferStops = ParseBool(SyncConfig.transferStops);
            Config.ValidateVehicle = ParseBool(SyncConfig.validateVehicle);
            Config.ValidateVehicleHintLength = ParseInt(SyncConfig.validateVehicleHintLength);
            Config.AllowPartialDelivery = ParseBool(SyncConfig.allowPartialDelivery, defaultValue: true);
            Config.UnloadCartEnabled = ParseBool(SyncConfig.unloadCart);
            Config.LoadCartEnabled = ParseBool(SyncConfig.loadCart);
            Config.MandatoryBreakExpression = GetConfigStr(SyncConfig.mandatoryBreakExp);
            Config.RejectOrder = ParseBool(SyncConfig.rejectOrder);
        }

        private void SetAdHocDepotOptions()
        {
            Config.AdHocDepotEnabled = ParseBool(SyncConfig.adHocDepot);
            Config.AdHocDepotArriveEnabled = ParseBool(SyncConfig.adHocDepotArrive);
            Config.AdHocDepotArriveAddItemsEnabled = ParseBool(SyncConfig.adHocDepotArriveAddItems);
            Config.AdHocDepotDepartEnabled = ParseBool(SyncConfig.adHocDepotDepart);
            Config.AdHocDepotDepartAddItemsEnabled = ParseBool(SyncConfig.adHocDepotDepartAddItems);
            Config.AdHocDepotAddRouteEnabled = ParseBool(SyncConfig.adHocDepotAddRoute);
        }

        private void SetLocationInstructionOptions()
        {
            // GetConfigStr maps null to empty for all five location fields.
            Config.LocStopLabels = GetConfigStr(SyncConfig.locstoplabels);
            Config.LocJobLabels = GetConfigStr(SyncConfig.locjoblabels);
            Config.LocItemLabels = GetConfigStr(SyncConfig.locitemlabels);
            Config.LocInstruction = GetConfigStr(SyncConfig.locinstruction);
            Config.LocExpression = GetConfigStr(SyncConfig.locinstructionexpression);
        }

        private void SetNavigationOptions()
        {
            // navtype parses to 0 when absent. The URL fields below are copied raw, so they may
            // stay null.
            Config.NavType = ParseInt(SyncConfig.navtype);
            Config.NavAutoOnEnroute = ParseBool(SyncConfig.navAutoOnEnroute);
            Config.NavigationCustomUrl = SyncConfig.navCustomUrl;
            Config.NavigationCustomOpenUrl = SyncConfig.navCustomOpenUrl;
            Config.NavigationDefaultAndroidUrl = SyncConfig.navDefaultAndriodUrl;
            Config.NavigationDefaultiOSUrl = SyncConfig.navDefaultiOSUrl;
            // An absent or empty tileServer falls back to this fixed URL.
            Config.TileServer = string.IsNullOrEmpty(SyncConfig.tileServer) ? "https://maptiles.example/TileServer" : SyncConfig.tileServer;
        }

        private void SetPhoneNumberOptions()
        {
            Config.PhoneNumberRequired = ParseBool(SyncConfig.phoneNumberRequired);
            // A missing or unparsable value gives 0.
            Config.VerifyPasscodeTimeout = ParseInt(SyncConfig.phoneNumberTimeoutSecs);
        }

        private void SetJobLabel()
        {
            Config.Joblabel = GetConfigStr(SyncConfig.joblabel);
        }

        private List<string> ParseOrderListDisplay()
        {
            // Without a configured list only "@Job.Id" is displayed. Otherwise the string is split
            // on ';' with no trimming, so "a; b" yields "a" and " b".
            return string.IsNullOrEmpty(SyncConfig.orderlistconfdis) ? new List<string> { "@Job.Id" } : SyncConfig.orderlistconfdis.Split(';').ToList();
        }

        private List<UnplannedStopUiElement> ParseUnplannedStopConfiguration()
        {
            // The built-in default yields six fields: a required "Name" mapped to @stop.name, then
            // five optional editable ones such as "Location Key" mapped to @stop.locationkey.
            return string.IsNullOrEmpty(SyncConfig.usc) ? CreateAddStopUiElements("@stop.name:!:Name;@stop.locationkey:Location Key;@stop.address:Address;@stop.city:City;@stop.state:State;@stop.PCode:Postal Code")
                                                        : CreateAddStopUiElements(SyncConfig.usc);
        }

        /// <summary>
        /// Each ';'-separated entry is split on ':' into mapping, marker and name, and entries with
        /// fewer than two or more than three parts are skipped. The marker "!" makes a required
        /// field and "?" a read-only one; any other second part is taken as the name of an optional
        /// editable field.
        /// </summary>
        private List<UnplannedStopUiElement> CreateAddStopUiElements(string usc)
        {
            var unplannedStopConfiguration = new List<UnplannedStopUiElement>();
            var uscElements = usc.Split(';').ToList();
            if (!uscElements.Any())
            {
                return unplannedStopConfiguration;
            }

            uscElements.ForEach(element =>
            {
                // For example, "@stop.city:City" splits into "@stop.city" and "City", passes the
                // count check, and reaches the default branch as an optional field named "City".
                var addStopFieldInfo = element.Split(':').ToList();
                if (addStopFieldInfo.Count < 2 || addStopFieldInfo.Count > 3)
                {
                    return;
                }

                // A first part that does not start with '@' is not a mapping, so an empty string
                // is inserted and index 1 then holds the marker or name. For example,
                // "Notes:Remarks" becomes "", "Notes", "Remarks", and the default branch names the
                // field "Notes". An empty first part, as in ":!:Name", gets no insertion and keeps
                // an empty mapping.
                if (addStopFieldInfo[0].Length > 0 && addStopFieldInfo[0][0] != '@')
                {
                    addStopFieldInfo.Insert(0, string.Empty);
                }

                // Value always starts empty; Required, ReadOnly and Name depend on the marker.
                UnplannedStopUiElement unplannedStop = new UnplannedStopUiElement { Mapping = addStopFieldInfo[0], Value = string.Empty };
                switch (addStopFieldInfo[1])
                {
                    case "!":
                        unplannedStop.Required = true;
                        unplannedStop.ReadOnly = false;
                        // The name is optional for required fields: "@stop.name:!" gives a
                        // required field with an empty name.
                        unplannedStop.Name = addStopFieldInfo.Count > 2 ? addStopFieldInfo[2] : string.Empty;
                        unplannedStopConfiguration.Add(unplannedStop);
                        break;
                    // Read-only fields take their name from the third part.
                    case "?":
                        unplannedStop.Required = false;
                        unplannedStop.ReadOnly = true;
                        unplannedStop.Name = addStopFieldInfo[2];
                        unplannedStopConfiguration.Add(unplannedStop);
                        break;
                    default:
                        unplannedStop.Required = false;
                        unplannedStop.ReadOnly = false;
                        unplannedStop.Name = addStopFieldInfo[1];
                        unplannedStopConfiguration.Add(unplannedStop);
                        break;
                }
            });

            return unplannedStopConfiguration;
        }

        /// <summary>
        /// Same flags as the read-only '?' branch of CreateAddStopUiElements, but with an empty
        /// mapping and the name supplied by the caller.
        /// </summary>
        private UnplannedStopUiElement BuildGpsStopUiElement(string name)
        {
            return new UnplannedStopUiElement { Mapping = string.Empty, Value = string.Empty, Name = name, ReadOnly = true, Required = false };
        }

        protected void SetOdometerOptions()
        {
            // Each of the first three characters of the odometer string selects one setting, so
            // "120" gives start "1", end "2" and stop "0". A position past the end of the string
            // is passed as null, with Disabled as the fallback offered to EnumUtil.Parse.
            this.Config.StartOdometerSetup = this.ParseEnum(this.GetOdometerChar(0), StartOdometer.Disabled);
            this.Config.EndOdometerSetup = this.ParseEnum(this.GetOdometerChar(1), EndOdometer.Disabled);
            this.Config.StopOdometerSetup = this.ParseEnum(this.GetOdometerChar(2), StopOdometer.Disabled);
            // Odometer capture counts as enabled when any of the three settings differs from
            // Disabled.
            this.Config.EnableOdometer = this.Config.StartOdometerSetup != StartOdometer.Disabled || this.Config.EndOdometerSetup != EndOdometer.Disabled || this.Config.StopOdometerSetup != StopOdometer.Disabled;
            // A missing or unparsable value gives 0.
            this.Config.OdometerMaxDistance = this.ParseDouble(this.SyncConfig.odomaxdist);
        }

        protected string GetOdometerChar(int indx)
        {
            return this.GetChar(this.SyncConfig.odometer, indx);
        }

        protected void SetInspectionOptions()
        {
            Config.EnableInspection = ParseEnableInspection();
            Config.AdditionalPerson = ParseBool(SyncConfig.additionalPerson);
            // Copied raw, so an absent message stays null.
            Config.AdditionalPersonMessage = SyncConfig.additionalPersonMessage;
        }

        private bool ParseEnableInspection()
        {
            string temp = SyncConfig.eti;
            if (string.IsNullOrEmpty(temp))
            {
                return false;
            }
            // Only exactly "1", "2" or "3" enables inspection. "0", "4" or " 1" with a leading
            // space all give false.
            return temp == "1" || temp == "2" || temp == "3";
        }

        protected void SetItemListViewCellOptions()
        {
            // GetConfigStr maps absent values to empty for every item cell line and measure.
            Config.ItemCellLine1 = GetConfigStr(SyncConfig.itemCellLine1);
            Config.ItemCellLine2 = GetConfigStr(SyncConfig.itemCellLine2);
            Config.ItemCellLine3 = GetConfigStr(SyncConfig.itemCellLine3);
            Config.ItemCellLine4 = GetConfigStr(SyncConfig.itemCellLine4);
            Config.ItemCellLine5 = GetConfigStr(SyncConfig.itemCellLine5);
            Config.ItemCellMeasure1 = GetConfigStr(SyncConfig.itemCellMeasure1);
            Config.ItemCellMeasure1Label = GetConfigStr(SyncConfig.itemCellMeasure1Txt);
            Config.ItemCellMeasure2 = GetConfigStr(SyncConfig.itemCellMeasure2);
            Config.ItemCellMeasure2Label = GetConfigStr(SyncConfig.itemCellMeasure2Txt);
        }

        protected void SetJobListViewCellOptions()
        {
            Config.JobCellLine1 = GetConfigStr(SyncConfig.jobCellLine1);
            Config.JobCellLine2 = GetConfigStr(SyncConfig.jobCellLine2);
            Config.JobCellLine3 = GetConfigStr(SyncConfig.jobCellLine3);
            Config.JobCellLine4 = GetConfigStr(SyncConfig.jobCellLine4);
            Config.JobCellLine5 = GetConfigStr(SyncConfig.jobCellLine5);
            Config.JobCellWrapText = ParseBool(SyncConfig.jobCellWrapText);
            Config.JobCellMeasure1 = GetConfigStr(SyncConfig.jobCellMeasure1);
            Config.JobCellMeasure1Label = GetConfigStr(SyncConfig.jobCellMeasure1Txt);
        }

        protected void SetStopListViewCellOptions()
        {
            // Copied raw, unlike the other cell settings, so absent stop lines stay null instead
            // of becoming empty strings.
            Config.StopCellLine1 = SyncConfig.stopCellLine1;
            Config.StopCellLine2 = SyncConfig.stopCellLine2;
            Config.StopCellLine3 = SyncConfig.stopCellLine3;
            Config.StopCellLine4 = SyncConfig.stopCellLine4;
            Config.StopCellLine5 = SyncConfig.stopCellLine5;
            Config.StopCellTime1 = GetConfigStr(SyncConfig.stopCellTime1);
            Config.StopCellTime2 = GetConfigStr(SyncConfig.stopCellTime2);
        }

        protected void SetOptionalRowOptions()
        {
            // Stop Optional Rows
            Config.StopOptionalRow1 = GetConfigStr(SyncConfig.stoprow1);
            Config.StopOptionalRow2 = GetConfigStr(SyncConfig.stoprow2);
            Config.StopOptionalRow3 = GetConfigStr(SyncConfig.stoprow3);
            Config.StopOptionalRow4 = GetConfigStr(SyncConfig.stoprow4);
            Config.StopOptionalRow5 = GetConfigStr(SyncConfig.stoprow5);

            // Job Optional Rows
            Config.JobOptionalRow1 = GetConfigStr(SyncConfig.jobrow1);
            Config.JobOptionalRow2 = GetConfigStr(SyncConfig.jobrow2);
            Config.JobOptionalRow3 = GetConfigStr(SyncConfig.jobrow3);
            Config.JobOptionalRow4 = GetConfigStr(SyncConfig.jobrow4);
            Config.JobOptionalRow5 = GetConfigStr(SyncConfig.jobrow5);

            // Item Optional Rows
            Config.ItemOptionalRow1 = GetConfigStr(SyncConfig.itemrow1);
            Config.ItemOptionalRow2 = GetConfigStr(SyncConfig.itemrow2);
            Config.ItemOptionalRow3 = GetConfigStr(SyncConfig.itemrow3);
            Config.ItemOptionalRow4 = GetConfigStr(SyncConfig.itemrow4);
            Config.ItemOptionalRow5 = GetConfigStr(SyncConfig.itemrow5);
        }

        protected void SetScanOptions()
        {
            Config.ScanRequired = ParseBool(SyncConfig.scanreq);
            Config.ScanRequiredPrompt = ParseBool(SyncConfig.scanreqPrompt);
            Config.AdHocDepotArriveScanRequired = ParseBool(SyncConfig.adHocDepotArriveScan);
            Config.AdHocDepotDepartScanRequired = ParseBool(SyncConfig.adHocDepotDepartScan);
            Config.StartDepotReconcileScanRequired = ParseBool(SyncConfig.startDepotReconcileScan);
            Config.FinalDepotReconcileScanRequired = ParseBool(SyncConfig.finalDepotReconcileScan);
            Config.GS1ScanRequired = ParseBool(SyncConfig.gs1ScanRequired);
            Config.ScanKey = ParseScanKey();
            Config.AllowCompleteUnfinishedStop = ParseBool(SyncConfig.allowcompleteunfinishedstop);
            // EnableScanWarnings and ScanDisabledInBackground default to true; the other flags in
            // this step default to false.
            Config.EnableScanWarnings = ParseBool(SyncConfig.scanwarn, defaultValue: true);
            Config.ParseLineNumbers = ParseBool(SyncConfig.parselinenumbers);
            Config.BarcodeFormats = GetConfigStr(SyncConfig.barcodeformats);
            Config.PreselectPurposeMode = ParseEnum(SyncConfig.bcpurposemode, PreselectPurposeMode.Disabled);
            Config.ValidateCustomer = ParseBool(SyncConfig.bcvalcust);
            Config.CaptureUnexpectedItems = ParseBool(SyncConfig.captunexpitems);
            Config.ScanDisabledInBackground = ParseBool(SyncConfig.scanDisabledInBackground, defaultValue: true);
            Config.PairExternalScanner = ParseBool(SyncConfig.pairExtScanner);
            // A value that is not a number or lies outside 0 to 65535 gives 0.
            Config.ScanThresholdItemCount = ParseUShort(SyncConfig.scanThresholdItemCount);
        }

        private ScanKeyConfiguration ParseScanKey()
        {
            // The default key is "@item.ItemKey" with an empty ContainedValue; these stay in
            // effect when itemscankey is blank.
            ScanKeyConfiguration scanKey = new ScanKeyConfiguration() { Key = ITEM_SCAN_KEY_PREFIX + "ItemKey", ContainedValue = string.Empty, IsItemLevel = true };
            var cfgkey = TrimConfigStr(SyncConfig.itemscankey);
            if (!string.IsNullOrEmpty(cfgkey))
            {
                // The setting has the form name or name=value. "OrderNo=ABC" gives Key
                // "@item.OrderNo" and ContainedValue "ABC"; "OrderNo" alone leaves ContainedValue
                // empty.
                var splitString = cfgkey.Split('=');
                scanKey.Key = ITEM_SCAN_KEY_PREFIX + splitString[0];
                // With more than one '=', as in "a=b=c", only the name part is used and
                // ContainedValue stays empty.
                if (splitString.Length == 2 && !string.IsNullOrEmpty(splitString[1]))
                {
                    scanKey.ContainedValue = splitString[1];
                }
            }
            return scanKey;
        }

        protected void SetTextMessageConfig()
        {
            Config.EnableTextMessage = ParseBool(SyncConfig.mail);
            // Recipients are split on ',' and trimmed; a null setting gives an empty list.
            Config.DefaultTextMessageRecipients = ParseList(SyncConfig.defaultMessageRecipients);
            // When nothing is configured, the localized "Text_Manager" string becomes the single
            // default recipient. An empty but non-null setting splits into one empty entry, so
            // this fallback is not applied then.
            if (!Config.DefaultTextMessageRecipients.Any())
            {
                Config.DefaultTextMessageRecipients.Add(Resolver.Resolve<ILocalizationService>().GetString("Text_Manager", false));
            }
            // Subjects get no fallback and may stay empty.
            Config.DefaultTextMessageSubjects = ParseList(SyncConfig.defaultMessageSubjects);
        }

        protected void SetAutoArriveOptions()
        {
            Config.EnableAutoArriveAtCustomerStops = ParseBool(SyncConfig.autoarrivecust);
            Config.AutoArriveEnrouteRequired = ParseBool(SyncConfig.autoArriveEnrouteRequired);
            Config.EnableAutoArriveAtDepots = ParseBool(SyncConfig.autoarrivedepot);
            Config.EnableAutoEnrouteNextStop = ParseBool(SyncConfig.autoEnrouteNextStop);
            // AutoCompleteDistance defaults to 750, customer-stop dwell to 180 and depot dwell to
            // 300, while the final-depot dwell defaults to 0.
            Config.AutoCompleteDistance = ParseDouble(SyncConfig.acd, defaultValue: 750);
            Config.AutoCompleteFinalDepotDwellTime = ParseInt(SyncConfig.autocompleteDwellTime);
            Config.DwellTimeCustomerStops = ParseInt(SyncConfig.dwelltimecuststop, defaultValue: 180);
            Config.DwellTimeDepots = ParseInt(SyncConfig.dwelltimedepotstop, defaultValue: 300);
            Config.EnableAutoCompleteCustomerStops = ParseBool(SyncConfig.autocompletecust);
            Config.EnableAutoCompleteDepots = ParseBool(SyncConfig.autocompletedepot);
            Config.EnableAutoCompleteFinalDepot = ParseBool(SyncConfig.autocompletefinaldepot);
            Config.ForceFinalDepotArrive = ParseBool(SyncConfig.forceautoarrivefinaldepot);
        }

        protected void SetGlympseOptions()
        {
            Config.GlympseEnRouteEnabled = ParseBool(SyncConfig.glyenroute);
            // The plain option is forced off whenever the en-route option is on, so at most one of
            // the two flags is true.
            Config.GlympseEnabled = ParseBool(SyncConfig.gly) && !Config.GlympseEnRouteEnabled;

            Config.GlympseUrl = GetConfigStr(SyncConfig.glyurl);
            Config.GlympseKey = GetConfigStr(SyncConfig.glykey);
            Config.GlympseNotification = this.ParseEnum(SyncConfig.glyntf, GlympseNotificationType.None);
            // The duration defaults to 20 minutes and the departure time to 30 seconds.
            Config.GlympseDurationTimeMinutes = ParseInt(SyncConfig.glyduration, defaultValue: 20);
            Config.GlympseDepartureTimeSeconds = ParseInt(SyncConfig.glydeptime, defaultValue: 30);
            Config.GlympseETA = ParseEnum(SyncConfig.glyeta, GlympseETAType.UseGlympse);
            Config.GlympseInviteMsg = GetConfigStr(SyncConfig.glyinvmsg);
            Config.GlympseSkipMsg = GetConfigStr(SyncConfig.glyskmsg);
            Config.GlympseMissMsg = GetConfigStr(SyncConfig.glymimsg);
            Config.GlympseMailExp = GetConfigStr(SyncConfig.glymail);
            Config.GlympsePhoneNumExp = GetConfigStr(SyncConfig.glysms);
            Config.GlympseStopDisabledExp = GetConfigStr(SyncConfig.glystopdis);
            Config.GlympseEnableDriverName = ParseBool(SyncConfig.glydrv);
            Config.GlympseEnableNotificationOnRouteReceive = ParseBool(SyncConfig.glyrrntf);
            Config.GlympseMetaData = SyncConfig.glymetadata;
            // Defaults to true when the setting is absent.
            Config.GlympseForceServerSMS = ParseBool(SyncConfig.glyforceserversms, defaultValue: true);
        }

        protected void SetPaymentOptions()
        {
            Config.PaymentEnabled = ParseBool(SyncConfig.paymentenabled);
            Config.PaymentPartialCreditEnabled = ParseBool(SyncConfig.paymentpartialcreditenabled);
            Config.PaymentAdjustmentsEnabled = ParseBool(SyncConfig.paymentadjustmentsenabled);
            // Group-by-product defaults to on and every other payment flag defaults to off; the
            // precision below defaults to 2 decimal places.
            Config.PaymentGroupByProductEnabled = ParseBool(SyncConfig.paymentgroupbyproductenabled, defaultValue: true);
            Config.PaymentMidTripReconcileEnabled = ParseBool(SyncConfig.paymentmidtripreconcileenabled);
            Config.PaymentEndTripReconcileRequired = ParseBool(SyncConfig.paymentendtripreconcilerequired);
            Config.PaymentCashAllowed = ParseBool(SyncConfig.paymentcashallowed);
            Config.PaymentCheckAllowed = ParseBool(SyncConfig.paymentcheckallowed);
            Config.PaymentCreditAllowed = ParseBool(SyncConfig.paymentcreditallowed);
            Config.PaymentCreditMemoAllowed = ParseBool(SyncConfig.paymentcreditmemoallowed);
            Config.PaymentAuthPhoneNum = GetConfigStr(SyncConfig.paymentauthphonenum);
            Config.PaymentBankersRoundingEnabled = ParseBool(SyncConfig.paymentbankersroundingenabled);
            Config.PaymentDecimalPrecision = ParseInt(SyncConfig.paymentdecimalprecision, defaultValue: 2);
        }

        protected void SetReceiptOptions()
        {
            Config.ArchiveReceiptAfterService = GetConfigStr(SyncConfig.archivereceiptafterservice);
            // GetConfigStr guarantees a non-null string here. The test is a case-sensitive
            // substring match, so "always" or "onlyWhenPrinted" anywhere in the value sets the
            // flag.
            Config.ReceiptNeedsArchive = Config.ArchiveReceiptAfterService.Contains("always") || Config.ArchiveReceiptAfterService.Contains("onlyWhenPrinted");
            Config.PrintReceiptAfterService = ParseBool(SyncConfig.printReceiptForStop);
            Config.StopPrintReceiptExpr = SyncConfig.printReceiptStopExpr;
        }

        protected void SetXrsOptions()
        {
            Config.XrsEnabled = ParseBool(SyncConfig.xrsEnabled);
            Config.AccumulateEvents = ParseBool(SyncConfig.accumulateEvents);
        }

        private void SetReconciliationOptions()
        {
            Config.StartDepotReconciliationRequired = ParseBool(SyncConfig.startdepotrecon);
            Config.RequireStartDepotReconcileSync = ParseBool(SyncConfig.startdepotreconsync);
            Config.EnableStartDepotReconciliationAddItem = ParseBool(SyncConfig.startdepotallowadditem);
            Config.FinalDepotReconciliationRequired = ParseBool(SyncConfig.finaldepotrecon);
            Config.EnableFinalDepotReconciliationAddItem = ParseBool(SyncConfig.finaldepotallowadditem);
            Config.CreateReconcileItems = ParseBool(SyncConfig.createreconcileitems);
            Config.BuildReconcileList = ParseBool(SyncConfig.buildreconlist);
            Config.ReconcileReverseSortOnStart = ParseBool(SyncConfig.reconcileRevSortOnStart);
            // GetConfigStr turns a null value into empty before EnumUtil.Parse sees it, with
            // Disabled as the fallback.
            Config.ConfirmLoad = ParseEnum(GetConfigStr(SyncConfig.confirmload), ConfirmLoadMode.Disabled);
            // This override must come after the StartDepotReconciliationRequired assignment above,
            // or the parsed value would replace it.
            if (Config.ConfirmLoad.IsEnabled())
            {
                Config.StartDepotReconciliationRequired = false; // confirm load and depot reconcile are mutually exclusive
            }
        }

        private void SetCameraResolution()
        {
            // Maps the setting to an image resolution value: "1" gives 1280 and "2" gives 2560.
            // "0", a missing value, or any other number such as "5" falls to the default label and
            // gives 800.
            switch (ParseInt(SyncConfig.imageresolution))
            {
                default:
                case 0:
                    Config.ImageResolution = 800;
                    break;
                case 1:
                    Config.ImageResolution = 1280;
                    break;
                case 2:
                    Config.ImageResolution = 2560;
                    break;
            }
        }

        private void SetImageCapture()
        {
            Config.MaxImagesPerStop = ParseInt(SyncConfig.maxImagesPerStop);
            // The per-stop image limit defaults to 0 and the sync message size to 15000.
            Config.MaxSyncMessageSize = ParseInt(SyncConfig.maxSyncMessageSize, defaultValue: 15000);
        }

        private void SetSignatureOptions()
        {
            // GetConfigStr turns null into empty before the enum parse, with None as the fallback.
            Config.SignatureCaptureMode = ParseEnum(GetConfigStr(SyncConfig.signaturecaptmode), SignatureCaptureMode.None);
            Config.SignatureCustomerEnabled = ParseBool(SyncConfig.signaturecust);
        }

        private void SetMessageBroadcastingOptions()
        {
            Config.BroadcastCompleteMessageEnabled = ParseBool(SyncConfig.rifsc);
            // The prompt is copied raw and may be null.
            Config.BroadcastCompleteMessagePrompt = SyncConfig.mfiosc;
            Config.BroadcastCompleteMessageIncludeImage = ParseBool(SyncConfig.ifsctois);
        }

        private void SetTelematicsOptions()
        {
            Config.GeotabEnabled = ParseBool(SyncConfig.geotab);
            Config.EndRouteScorecardUrl = SyncConfig.endRouteScorecardUrl;
        }

        private void SetExternalFormsOptions()
        {
            Config.ExternalFormsEnabled = ParseBool(SyncConfig.externalForms);
            Config.ExternalFormsLabel = SyncConfig.externalFormsMenu;
            Config.ExternalFormsExpression = SyncConfig.externalFormsExpression;
            Config.ExternalFormsPrompt = SyncConfig.externalFormsPrompt;
            Config.ExternalFormsURLDown = SyncConfig.externalFormsUrlDownload;
            Config.ExternalFormsURLView = SyncConfig.externalFormsUrlView;

            // The feature stays on only when the flag is set and all five strings are non-empty;
            // any missing one turns it off, whatever the flag says.
            if (string.IsNullOrEmpty(Config.ExternalFormsLabel) ||
                string.IsNullOrEmpty(Config.ExternalFormsExpression) ||
                string.IsNullOrEmpty(Config.ExternalFormsPrompt) ||
                string.IsNullOrEmpty(Config.ExternalFormsURLDown) ||
                string.IsNullOrEmpty(Config.ExternalFormsURLView))
            {
                Config.ExternalFormsEnabled = false;
            }
        }

        private void SetAuthorizedSignersOptions()
        {
            Config.AuthSignersEnabled = ParseBool(SyncConfig.authSigners);
            Config.AuthSignersEmptyAllowsAll = ParseBool(SyncConfig.authSignersEmptyAllowsAll);
        }

        private void SetPurposeOptions()
        {
            Config.CloseByPurpose = ParseEnum(SyncConfig.closebypurpose, CloseByPurpose.Disabled);
            Config.PurposeGuideBySeq = ParseEnum(SyncConfig.purposeGuideBySeq, PurposeGuideBySeq.Disabled);
            Config.PurposeFilterByCategory = ParseBool(SyncConfig.purposeFilterByCategory);
            Config.EmptyJobLabel = SyncConfig.emptyJobLabel;
        }

        protected void SetMiscDeliverAndFoodOptions()
        {
            Config.DisplayTimeAtStop = ParseBool(SyncConfig.displayTimeAtStop);
            Config.StopBeginFormExpression = SyncConfig.stopBeginFormExpression;
            Config.MobiPrintCompanyCode = SyncConfig.mobiPrintCompanyCode;
        }

        protected void SetSymbologies()
        {
            // Hands the whole response to SyncResponseSymbologies instead of reading fields here.
            Config.Symbologies = new SyncResponseSymbologies(SyncConfig);
        }

        public string TrimConfigStr(string str, string defaultStr = null)
        {
            // Trims before the empty check, so whitespace-only text counts as empty. "  x " gives
            // "x", and "   " gives defaultStr, or an empty string when none is given.
            return GetConfigStr(str?.Trim(), defaultStr ?? string.Empty);
        }

        protected string TrimAndValidateURL(string cfgName, string cfgValue)
        {
            string url = TrimConfigStr(cfgValue);
            if (!string.IsNullOrEmpty(url) && !url.ToLower(CultureInfo.InvariantCulture).StartsWith("http"))
            {
                Resolver.Resolve<ILoggerService>()?.Warning($"Ignoring config property '{cfgName}' due to invalid URL: {url}");
                url = string.Empty;
            }
            return url;
        }

        public string GetConfigStr(string str)
        {
            return GetConfigStr(str, string.Empty);
        }

        public string GetConfigStr(string str, string defaultStr)
        {
            // Both null and "" return defaultStr. Other strings, including whitespace-only ones,
            // come back unchanged.
            if (string.IsNullOrEmpty(str))
            {
                return defaultStr;
            }
            return str;
        }

        protected T ParseEnum<T>(string str, T defaultValue) where T : struct
        {
            return EnumUtil.Parse<T>(str, defaultValue);
        }

        protected int ParseInt(string str, int defaultValue = 0)
        {
            int ret = defaultValue;
            // TryParse overwrites the initial value. On failure, for null, non-numeric text or a
            // number outside the int range such as "99999999999", defaultValue is returned.
            if (int.TryParse(str, out ret))
            {
                return ret;
            }
            return defaultValue;
        }

        protected int ParseInt(string str, int defaultValue, int minValue, string info)
        {
            // The floor applies to the default as well as to parsed values.
            int val = ParseInt(str, defaultValue);
            // Example: with info "Polling interval", str "20" and minValue 60, this logs "Polling
            // interval value of 20 is too low -- setting it to 60" and returns 60.
            if (val < minValue)
            {
                Resolver.Resolve<ILoggerService>()?.Warning($"{info} value of {val} is too low -- setting it to {minValue}");
                val = minValue;
            }
            return val;
        }

        protected double ParseDouble(string str, double defaultValue = 0)
        {
            double ret = defaultValue;
            // Uses the invariant culture with NumberStyles.Any, so '.' is the decimal separator
            // and thousands separators are accepted: "1,250.5" gives 1250.5 whatever the device
            // locale.
            if (double.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out ret))
            {
                return ret;
            }
            return defaultValue;
        }

        public static bool ParseBool(string str, bool defaultValue = false)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // Any non-empty text other than "1" or "true" in any case gives false, not the
                // default. "TRUE" gives true, while "yes" and "0" give false; only null or "" use
                // defaultValue.
                return str == "1" || str.ToLowerInvariant() == "true";
            }
            return defaultValue;
        }

        protected string GetChar(string str, int indx)
        {
            // Returns the character at indx as a one-character string, or null when str is null or
            // shorter than indx + 1.
            if (str != null && str.Length > indx)
            {
                return str.Substring(indx, 1);
            }
            return null;
        }

        private List<string> ParseList(string values, char separator = ',')
        {
            // A null input gives an empty list. Otherwise entries are trimmed but empty ones are
            // kept, so "a, ,b" gives "a", "" and "b".
            return values?.Split(separator).Select(v => v.Trim()).ToList() ?? new List<string>();
        }

        protected ushort ParseUShort(string str, ushort defaultValue = 0)
        {
            ushort val;
            // Negative numbers and values above 65535 fail TryParse and return defaultValue.
            if (!ushort.TryParse(str, out val))
            {
                return defaultValue;
            }
            return val;
        }

        private void FixDemoData()
        {
            // Acts only when the configuration is in both demo mode and 2020 mode.
            if (Config != null && Config.IsDemoMode && Config.Is2020Mode)
            {
                SkipOption skip;
                // When skipop does not parse, skip keeps the enum's default value, and the
                // comparison below uses that value.
                Enum.TryParse(SyncConfig.skipop, out skip);
                if (skip != SkipOption.StopAndJob)
                {
                    Logger.Warning($"Invalid demo data - changing 'skipop={skip}' setting to 'skipop={SkipOption.StopAndJob}'");
                    // Writes into the shared response object, so the corrected value stays in the
                    // caller's SyncConfig after parsing.
                    SyncConfig.skipop = SkipOption.StopAndJob.ToString();
                }
            }
        }

        /// <summary>
        /// Works on the configuration obtained from Resolver, not on this instance's Config, and
        /// changes nothing if that object is not a Configuration. Otherwise it marks the feature
        /// enabled, sets the scanning view finder to full screen and turns continuous scanning off.
        /// </summary>
        public static void UpdateEvsanixConfig(SyncResponseLicences licenses)
        {
            Configuration config = Resolver.Resolve<IConfiguration>() as Configuration;
            if (config != null)
            {
                config.EvsanixEnabled = true;

                IScanningService scanService = Resolver.Resolve<IScanningService>();
                scanService.ViewFinderType = ScanningViewFinderType.ScreenFull;
                // The chained assignment sets EnableContinuousScanning to false and passes the
                // same false to the scanning service.
                scanService.ContinuousScanning = config.EnableContinuousScanning = false;
            }
        }

        /// <summary>
        /// Resolved once when the parser is constructed. Only FixDemoData uses it; the other
        /// helpers resolve the logger again each time they warn.
        /// </summary>
        private ILoggerService Logger = Resolver.Resolve<ILoggerService>();
    }
}
