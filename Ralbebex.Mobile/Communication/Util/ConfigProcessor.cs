/*
 * Applies a configuration response from the server to the shared IConfiguration, to the copies
 * kept on disk by the file system service, and to the container registrations. ProcessResponse
 * drives the work: licenses come first, then either the full config or only the pass-through food
 * settings, then master data and modules, then eight list updates run in parallel, then receipt
 * formats. Most list updaters follow one pattern: outside 2020 mode they clear the list and remove
 * its file, a non-null list is written and stored, and otherwise an empty in-memory list is
 * reloaded from disk. A file-load failure stops the run and publishes an event, while receipt and
 * splash errors only log or lower the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Exceptions;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Unity;

namespace Ralbebex.Mobile.Communication.Util
{

    public class ConfigProcessor
    {
        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IMLFileSystemService FileSystemService { get; set; }

        /// <summary>
        /// Holds the SymbologyConfig built from the scanner's config the first time SetSymbologies
        /// reaches the scanner. It stays null until then and is used to restore those settings when
        /// a later response sends an empty list.
        /// </summary>
        private SymbologyConfig defaultSymbologyConfig = null;
        private const string DEFAULT_NAMESPACE_PREFIX = "Ralbebex.Mobile.";

        public ConfigProcessor()
        {
            // The container fills the [Dependency] properties only after construction, so they
            // must not be used here. Registering with the resolver lets other code that resolves
            // ConfigProcessor get this object.
            Resolver.RegisterInstance(this);
        }

        /// <summary>
        /// Returns false when a configuration file fails to load or when saving the splash image
        /// throws; otherwise it returns true. A load failure is logged, OnConfigFilesLoadFailure is
        /// published, and every step after receipt formats is skipped. isSync does two jobs: its
        /// negation decides whether UpdateConfig registers application info, and it forces the
        /// localization dictionary to be initialised when no resources arrive. Exceptions other
        /// than FileLoadException are not caught here and propagate.
        /// </summary>
        public bool ProcessResponse(ConfigResponseBase response, bool isSync, bool ignoreConfigData = false)
        {
            var result = true;
            var isEvsanixBarcodeScanner = false;

            ProcessMasterData(response);

            try
            {
                // The camera-scanner swap inside CheckEvsanixLicense happens before UpdateConfig
                // sets symbologies on the resolved scanning service. The license config for that
                // scanner is applied only at the end of this method.
                UpdateLicenses(response.Licenses);
                isEvsanixBarcodeScanner = CheckEvsanixLicense(response.Licenses);

                if (!ignoreConfigData)
                {
                    // The negation means application info is registered in the container only for
                    // responses that are not syncs.
                    UpdateConfig(response.Cfg, !isSync);
                }
                else
                {
                    UpdatePassThruFoodConfig(response.Cfg);
                }

                UpdateMasterData(response.MasterData);

                UpdateModules(response.Modules);

                // Parallel.ForEach runs these on thread-pool threads with no fixed order, so none
                // of them may rely on another having finished. Receipt formats are updated only
                // after all of them complete.
                var updates = new List<Action>()
                {
                    () => UpdateRouteTemplates(response.RouteTemplates),
                    () => UpdateAssets(response.Assets),
                    () => UpdatePurposes(response.Purposes, response.MobileFormsXml),
                    () => UpdatePurposeCategories(response.PurposeCategories),
                    () => UpdateReasons(response.Reasons),
                    () => UpdateDispositions(response.Dispositions),
                    () => UpdateUsers(response.Users),
                    () => UpdateRestServices(response.RestServices)
                };

                try
                {
                    Parallel.ForEach(updates, t => t());
                }
                catch (AggregateException e)
                {
                    // Parallel.ForEach wraps every thrown exception in one AggregateException.
                    // Only the FileLoadException inners supply names, and their FileNames are
                    // joined with ", " into a single FileLoadException for the outer catch. For
                    // example, failures for "a.xml" and "b.xml" give "a.xml, b.xml". Any other
                    // inner exception also becomes this FileLoadException, but it adds no name.
                    var fileNames = e.InnerExceptions
                        .Where(ex => ex is FileLoadException)
                        .Cast<FileLoadException>()
                        .Select(ex => ex.FileNames);

                    throw new FileLoadException
                    {
                        FileNames = string.Join(", ", fileNames)
                    };
                }

                UpdateReceiptFormats(response.ReceiptFormats);
            }
            catch (FileLoadException e)
            {
                // After logging, the method returns early, so receipt saving, server metadata, the
                // splash image, resources and the scanner-license step below are all skipped.
                Resolver.Resolve<ILoggerService>().Error("Unable to load configuration files: " + e.FileNames);
                Resolver.Resolve<EventUtil>().PublishEvent(this, OnConfigFilesLoadFailure);
                return false;
            }

            // Save Receipt Format JS and Images to Print dir only if the customer uses the printer in the future
            SaveReceiptFormatsAndImagesToFile(response);

            UpdateServerMetaData(response.ServerMetaData);

            try
            {
                // A splash failure is logged and makes the method return false, but the remaining
                // steps still run.
                UpdateSplashImage(response.Splash);
            }
            catch (Exception e)
            {
                Container.Resolve<ILoggerService>().Error(e, "Splash image error - needs to be changed in wGln");
                result = false;
            }

            UpdateResourceDocument(response.ResourceDictionary, isSync);

            // Only true when there was no physical scanner and a key was found, so the Evsanix
            // config is applied after the camera service was swapped.
            if (isEvsanixBarcodeScanner)
            {
                //Evsanix license is set only after the scanning service is initialized
                //for scanning method other than physical device
                ConfigurationParser.UpdateEvsanixConfig(response.Licenses);
            }

            return result;
        }

        /// <summary>
        /// Returns true only when licences are present, the device has no built-in scanner and a
        /// Evsanix key exists; in that case the camera scanner is switched to Evsanix with that
        /// key.
        /// </summary>
        private bool CheckEvsanixLicense(SyncResponseLicences licenses)
        {
            var result = false;

            if (licenses != null)
            {
                var scanningService = Resolver.Resolve<IScanningService>();

                if (!scanningService.HasPhysicalScanner())
                {
                    var key = LicenseUtil.GetEvsanixLicenseKey(licenses);

                    if (!string.IsNullOrEmpty(key))
                    {
                        Resolver.Resolve<IPlatformSpecificService>()
                            .UpdateCameraScanningService(CameraScanningServiceType.Evsanix, key);
                        result = true;
                    }
                }
            }

            return result;
        }

        protected void ProcessMasterData(ConfigResponseBase response)
        {
        }

        /// <summary>
        /// Unlike the list updaters, null master data leaves Config untouched and nothing is read
        /// back from disk.
        /// </summary>
        protected void UpdateMasterData(SyncResponseMasterData masterData)
        {
            if (masterData != null)
            {
                FileSystemService.WriteMasterData(masterData);
                Config.MasterData = masterData;
            }
        }

        /// <summary>
        /// New modules are written, stored, and then used to unsubscribe disabled modules from the
        /// event broker. There is no 2020-mode check here. Because HasData is used, an empty module
        /// list counts as missing, and the saved file is read only when Config holds no modules
        /// yet.
        /// </summary>
        protected void UpdateModules(SyncResponseModules modules)
        {
            if (HasData(modules))
            {
                FileSystemService.WriteModules(modules);
                Config.Modules = modules;
                UnsubscribeFromDisabledModules(modules.Module);
            }
            else if (!HasData(Config.Modules))
            {
                Config.Modules = FileSystemService.ReadModules();
            }
        }

        /// <summary>
        /// Assets, reasons, dispositions and users share this pattern. Outside 2020 mode both the
        /// Config value and the stored file are cleared and the method stops. A non-null response
        /// is written to disk before being stored, even when its list is empty. A null response
        /// falls back to the file only when Config has no data, so data already loaded is kept.
        /// </summary>
        protected void UpdateRouteTemplates(SyncResponseRouteTemplates routeTemplates)
        {
            if (!Config.Is2020Mode)
            {
                Config.RouteTemplates = null;
                FileSystemService.RemoveRouteTemplates();
                return;
            }

            if (routeTemplates != null)
            {
                FileSystemService.WriteRouteTemplates(routeTemplates);
                Config.RouteTemplates = routeTemplates;
            }
            else if (!HasData(Config.RouteTemplates))
            {
                Config.RouteTemplates = FileSystemService.ReadRouteTemplates();
            }
        }

        protected void UpdateAssets(SyncResponseAssets assets)
        {
            if (!Config.Is2020Mode)
            {
                Config.Assets = null;
                FileSystemService.RemoveAssets();
                return;
            }

            if (assets != null)
            {
                FileSystemService.WriteAssets(assets);
                Config.Assets = assets;
            }
            else if (!HasData(Config.Assets))
            {
                Config.Assets = FileSystemService.ReadAssets();
            }
        }

        /// <summary>
        /// New purposes are not written straight away, because mobile-form entry points are merged
        /// into them first; the file is written afterwards, and only for new data. PurposeMap is
        /// rebuilt in every branch, including when Purposes has just been cleared to null.
        /// </summary>
        protected void UpdatePurposes(SyncResponsePurposes purposes, MobileFormsXml mobileForms)
        {
            var isNewData = false;
            if (!Config.Is2020Mode)
            {
                Config.Purposes = null;
                FileSystemService.RemovePurposes();
            }
            else if (purposes != null)
            {
                isNewData = true;

                Config.Purposes = purposes;
            }
            else if (!HasData(Config.Purposes))
            {
                Config.Purposes = FileSystemService.ReadPurposes();
            }

            // Load map in all cases
            PurposeMap.UpdateMap(Config.Purposes);

            //Purposes model does not include mobile forms info
            if (isNewData)
            {
                if (mobileForms != null 
                    && mobileForms.MobileForms.Count > 0)
                {
                    foreach (var mobileForm in mobileForms.MobileForms)
                    {
                        // Each form is matched to a purpose by its PurposeId in string form, using
                        // the map rebuilt above. Forms with no matching purpose are ignored.
                        var purpose = PurposeMap.GetById(mobileForm.PurposeId.ToString());
                        if (purpose != null)
                        {
#pragma warning disable CC0033 // Dispose Fields Properly
                            purpose.AlternateEntryPoints = mobileForm.AlternateEntryPoints;
#pragma warning restore CC0033 // Dispose Fields Properly
                        }
                    }
                }

                // This write runs even when no mobile forms were sent, so new purposes are
                // persisted in every case.
                FileSystemService.WritePurposes(Config.Purposes);
            }
        }

        /// <summary>
        /// Uses the same three branches as purposes, but writes the new categories at once. It also
        /// refreshes the same PurposeMap whichever branch ran.
        /// </summary>
        protected void UpdatePurposeCategories(SyncResponsePurposeCategories purposeCategories)
        {
            if (!Config.Is2020Mode)
            {
                Config.PurposeCategories = null;
                FileSystemService.RemovePurposeCategories();
            }
            else if (purposeCategories != null)
            {
                FileSystemService.WritePurposeCategories(purposeCategories);
                Config.PurposeCategories = purposeCategories;
            }
            else if (!HasData(Config.PurposeCategories))
            {
                Config.PurposeCategories = FileSystemService.ReadPurposeCategories();
            }

            // Load map in all cases
            PurposeMap.UpdateMap(Config.PurposeCategories);
        }

        protected void UpdateReasons(SyncResponseReasons reasons)
        {
            if (!Config.Is2020Mode)
            {
                Config.Reasons = null;
                FileSystemService.RemoveReasons();
                return;
            }

            if (reasons != null)
            {
                FileSystemService.WriteReasons(reasons);
                Config.Reasons = reasons;
            }
            else if (!HasData(Config.Reasons))
            {
                Config.Reasons = FileSystemService.ReadReasons();
            }
        }

        protected void UpdateDispositions(SyncResponseDispositions reasons)
        {
            if (!Config.Is2020Mode)
            {
                Config.Dispositions = null;
                FileSystemService.RemoveDispositions();
                return;
            }

            if (reasons != null)
            {
                FileSystemService.WriteDispositions(reasons);
                Config.Dispositions = reasons;
            }
            else if (!HasData(Config.Dispositions))
            {
                Config.Dispositions = FileSystemService.ReadDispositions();
            }
        }

        protected void UpdateUsers(SyncResponseUsers users)
        {
            if (!Config.Is2020Mode)
            {
                Config.Users = null;
                FileSystemService.RemoveUsers();
                return;
            }

            if (users != null)
            {
                FileSystemService.WriteUsers(users);
                Config.Users = users;
            }
            else if (!HasData(Config.Users))
            {
                Config.Users = FileSystemService.ReadUsers();
            }
        }

        /// <summary>
        /// There is no 2020-mode check, so licenses are kept in every mode. A null response reloads
        /// from disk only when Config holds no licenses.
        /// </summary>
        protected void UpdateLicenses(SyncResponseLicences licenses)
        {
            if (licenses != null)
            {
                FileSystemService.WriteLicenses(licenses);
                Config.Licenses = licenses;
            }
            else if (!HasData(Config.Licenses))
            {
                Config.Licenses = FileSystemService.ReadLicenses();
            }
        }

        /// <summary>
        /// Like licenses, REST services are kept whatever the mode, and the saved file is read only
        /// when Config holds none.
        /// </summary>
        protected void UpdateRestServices(SyncResponseRestServices restServices)
        {
            if (restServices != null)
            {
                FileSystemService.WriteRestServices(restServices);
                Config.RestServices = restServices;
            }
            else if (!HasData(Config.RestServices))
            {
                Config.RestServices = FileSystemService.ReadRestServices();
            }
        }

        protected void UpdateReceiptFormats(SyncResponseReceiptFormats receiptFormats)
        {
            // Receipt formats are cleared only when both modes are off. For example, Is2020Mode
            // false with IsDeliveryMode true keeps and updates them.
            if (!Config.Is2020Mode && !Config.IsDeliveryMode)
            {
                Config.ReceiptFormats = null;
                FileSystemService.RemoveReceiptFormats();
                return;
            }

            if (receiptFormats != null)
            {
                FileSystemService.WriteReceiptFormats(receiptFormats);
                Config.ReceiptFormats = receiptFormats;
            }
            else if (!HasData(Config.ReceiptFormats))
            {
                Config.ReceiptFormats = FileSystemService.ReadReceiptFormats();
            }
        }

        protected void UpdateServerMetaData(SyncResponseServerMetaData serverMetaData)
        {
            // Null metadata leaves the previous values in place. Otherwise the metadata is stored
            // in Config, registered so that later resolutions of SyncResponseServerMetaData return
            // it, and saved as the servers config.
            if (serverMetaData != null)
            {
                Config.ServerData = serverMetaData;
                Container.RegisterInstance<SyncResponseServerMetaData>(Config.ServerData);
                FileSystemService.WriteServersConfig(serverMetaData);
            }
        }

        /// <summary>
        /// alwaysFillDictionary is the isSync flag from ProcessResponse. A sync without resources
        /// still initialises the dictionary, while other responses without resources leave it
        /// untouched.
        /// </summary>
        protected void UpdateResourceDocument(ResourceDictionary resourceDocument, bool alwaysFillDictionary)
        {
            if (resourceDocument != null)
            {
                Container.Resolve<ILocalizationService>().UpdateResources(resourceDocument);
            }
            else if (alwaysFillDictionary)
            {
                //Ensure the dictionary has all the keys predefined in the app even if no strings file was returned from wGLN
                Container.Resolve<ILocalizationService>().InitDictionary();
            }
        }

        protected void UpdateSplashImage(SyncResponseSplash splash)
        {
            // Only a non-null image string that differs from the literal checked here is saved.
            // Otherwise nothing is saved or removed.
            if ((splash != null) && (splash.Image != null) && (splash.Image != "..."))
            {
                FileSystemService.SaveSplashImage(splash.Image);
            }
        }

        /// <summary>
        /// A null response changes nothing. appMode is parsed with ApplicationMode.Routing passed
        /// as the default, and the application info is registered only when registerAppInfo is set.
        /// The config is then saved and stored, symbologies are applied, and both IConfiguration
        /// and the raw response are registered in the container.
        /// </summary>
        protected void UpdateConfig(SyncResponseCfg responseCfg, bool registerAppInfo)
        {
            if (responseCfg != null)
            {
                if (responseCfg.appMode != null)
                {
                    Config.ApplicationInfo.ApplicationMode = EnumUtil.Parse(responseCfg.appMode, ApplicationMode.Routing);

                    if (registerAppInfo)
                    {
                        Container.RegisterInstance<IApplicationInfo>(Config.ApplicationInfo);
                    }
                }

                FileSystemService.WriteMLConfig(responseCfg);
                Config.MlConfiguration = responseCfg;
                SetSymbologies(Config.Symbologies);
                Container.RegisterInstance<IConfiguration>(Config);
                Container.RegisterInstance<SyncResponseCfg>(responseCfg);
            }
        }

        /// <summary>
        /// A non-empty list turns every symbology off and then enables only the listed ones. An
        /// empty list restores the saved default config, or returns at once when no default exists
        /// yet, so the device settings are left alone until the server has sent a list. For
        /// example, a first call with [QR] saves the default and enables only QR, and a later call
        /// with [] passes the saved default back to the scanner.
        /// </summary>
        public void SetSymbologies(SyncResponseSymbologies syms)
        {
            if (!syms.List.Any() && defaultSymbologyConfig == null)
            {
                return;
            }

            var scanningService = Resolver.Resolve<IScanningService>();

            if (scanningService != null)
            {
                var symbologyConfig = scanningService.GetSymbologyConfig();

                if (symbologyConfig != null)
                {
                    if (defaultSymbologyConfig == null)
                    {
                        defaultSymbologyConfig = new SymbologyConfig(symbologyConfig);
                    }

                    if (syms.List.Any())
                    {
                        symbologyConfig.SetAll(false);
                        foreach (var symbology in syms.List)
                        {
                            symbologyConfig.SetEnabled(symbology, true);
                        }
                    }
                    else
                    {
                        symbologyConfig = defaultSymbologyConfig;
                    }

                    scanningService.SetSymbologyConfig(symbologyConfig);
                }
            }
        }

        /// <summary>
        /// Used when ProcessResponse ignores config data. Instead of replacing MlConfiguration, it
        /// hands the response and Config to ConfigurationParser.ParseFoodPassThruConfig; nothing is
        /// written to disk or registered here.
        /// </summary>
        protected void UpdatePassThruFoodConfig(SyncResponseCfg responseCfg)
        {
            if (responseCfg != null)
            {
                var parser = new ConfigurationParser();
                parser.ParseFoodPassThruConfig(responseCfg, Config);
            }
        }

        /// <summary>
        /// Builds one UnsubscribeInfo prefix for each disabled module that has a non-empty name,
        /// then makes a single Unsubscribe call on the broker. Enabled and unnamed modules are
        /// ignored, and the broker is not touched when no module is disabled.
        /// </summary>
        protected void UnsubscribeFromDisabledModules(List<SyncResponseModule> modules)
        {
            if (modules != null)
            {
                var unsubscribeList = new List<UnsubscribeInfo>();

                modules.ForEach(m =>
                {
                    if (!string.IsNullOrEmpty(m.Name))
                    {
                        if (!m.Enabled)
                        {
                            string prefix;
                            // A name with a dot is taken as a full prefix; otherwise it is scoped
                            // under the app namespace, e.g. "Payments" becomes
                            // "Ralbebex.Mobile.Payments".
                            if (m.Name.Contains("."))
                            {
                                prefix = m.Name;
                            }
                            else
                            {
                                prefix = DEFAULT_NAMESPACE_PREFIX + m.Name;
                            }

                            unsubscribeList.Add(new UnsubscribeInfo
                            {
                                SubscriberNamePrefix = prefix
                            });
                        }
                    }
                });

                if (unsubscribeList.Count > 0)
                {
                    var brk = Container.Configure<SimpleEventBrokerExtension>().Broker;
                    brk.Unsubscribe(unsubscribeList);
                }
            }
        }

        private bool HasData(ISyncResponseList list)
        {
            // Treats null the same as a list that reports no data.
            return list != null && list.HasData;
        }
        /// <summary>
        /// Acts only when the response carries receipt formats. The print directory is deleted
        /// first, so an empty format list leaves it cleared. Formats are written again only when a
        /// setting needs printed or archived receipts, and images are saved only after the formats
        /// were written.
        /// </summary>
        private void SaveReceiptFormatsAndImagesToFile(ConfigResponseBase response)
        {
            try
            {
                if (response?.ReceiptFormats != null)
                {
                    var fs = Resolver.Resolve<IMLFileSystemService>();
                    fs.DeleteReceiptPrintDir();
                    if (response.ReceiptFormats.HasData)
                    {
                        // Any one of four conditions is enough: archiving, printing after service,
                        // or a payment reconcile mode that also has its matching receipt format.
                        // For example, PaymentEndTripReconcileRequired true with
                        // ReceiptHasEndTripPaymentFormat false does not count.
                        if (Config.ReceiptNeedsArchive ||
                            Config.PrintReceiptAfterService ||
                            (Config.PaymentEndTripReconcileRequired && Config.ReceiptHasEndTripPaymentFormat) ||
                            (Config.PaymentMidTripReconcileEnabled && Config.ReceiptHasMidDayPaymentFormat))
                        {
                            fs.GetReceiptPrintPath();
                            if (this.SaveReceiptFormatJS(fs, response.ReceiptFormats))
                            {
                                this.SaveReceiptImages(fs, response.ReceiptImages);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                var logger = Resolver.Resolve<ILoggerService>();
                // The failure is logged as a warning on iOS and an error on Android; other platforms log
                // nothing. Receipt errors never fail the config update.
                ExtDevice.OnPlatform(iOS: () => { logger.Warning("Unable to save receipt JS and images. Error[" + er.Message + "]"); },
                    Android: () => { logger.Error(er, "Unable to save receipt JS and images."); },
                    Others: null);
            }
        }
        /// <summary>
        /// Saves one JS file per format under its Name. It returns false when there is nothing to
        /// save, so the caller skips the images.
        /// </summary>
        private bool SaveReceiptFormatJS(IMLFileSystemService fileSystem, SyncResponseReceiptFormats formats)
        {
            if (formats?.HasData == true)
            {
                foreach (var format in formats.List)
                {
                    fileSystem.SaveReceiptFormatJS(format.Name, format.JSData);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Images with empty data are skipped. Each saved file name is the image name with ".png"
        /// appended, so "logo" becomes "logo.png".
        /// </summary>
        private void SaveReceiptImages(IMLFileSystemService fileSystem, SyncResponseReceiptImages images)
        {
            if (images?.HasData == true)
            {
                foreach (var image in images.List)
                {

                    if (!string.IsNullOrEmpty(image.Data))
                    {
                        var fileName = image.Name + ".png";
                        fileSystem.SaveReceiptImageFile(fileName, image.Data);
                    }
                }
            }
        }

        /// <summary>
        /// Reads configuration properties by name through reflection and reports each enabled
        /// feature to the reporter service. It then reports scanning, with the provider name and
        /// whether the scanner is integrated or camera based. The dictionary keys must match
        /// IConfiguration property names, and their values must match the types GetValue casts to.
        /// </summary>
        public void LogEnabledFeatures(IConfiguration Config)
        {
            var featuresByConfigPropName = new Dictionary<string, AppFeatures>
            {
                {"PasswordRequired", AppFeatures.FT_SECURE_LOGIN},
                {"SsoEnabled", AppFeatures.FT_SSO},
                {"ValidateVehicle", AppFeatures.FT_VALIDATE_VEHICLE},
                {"EnableOdometer", AppFeatures.FT_ODOMETER},
                {"GpsEnabled", AppFeatures.FT_GPS_REPORTING},
                {"NavAutoOnEnroute", AppFeatures.FT_AUTO_NAVIGATE},
                {"GlympseEnabled", AppFeatures.FT_GLYMPSE},
                {"BroadcastCompleteMessageEnabled", AppFeatures.FT_SHARE_ROUTE_STATUS},
                {"EnforceStopsOrder", AppFeatures.FT_ENFORCE_STOPS_ORDER},
            };

            // Each entry pairs a feature with a test on the property value. For example,
            // NumberOfStopsAhead 3 reports FT_STOPS_AHEAD and 0 does not. The DVSC entry also
            // requires the passed config's IsDVSC to be false.
            var featuresByConditionalConfigPropName = new Dictionary<string, (AppFeatures feature, Func<string, object, bool> conditionFunc)>
            {
                { "TimeBasedAlert", (AppFeatures.FT_TBASE_ALERTS, (p, cfg) => GetValue<TimeBaseAlert>(p, cfg) != TimeBaseAlert.None) },
                { "NumberOfStopsAhead",   (AppFeatures.FT_STOPS_AHEAD, (p, cfg) => GetValue<int>(p, cfg) != 0) },
                { "ConfirmLoad", (AppFeatures.FT_CONFIRM_LOAD, (p, cfg) => GetValue<ConfirmLoadMode>(p, cfg) != ConfirmLoadMode.Off) },
                { "EnableDVSCInspection", (AppFeatures.FT_DVSC_ENABLED, (p, cfg) => GetValue<bool>(p, cfg) && !Config.IsDVSC) },
            };

            var appCenter = Resolver.Resolve<IAppCenterReporterService>();

            // Plain entries count when their bool property is true. Union merges both sequences
            // and drops duplicate features, so each feature is tracked at most once per call.
            featuresByConfigPropName
                .Where(kvp => GetValue<bool>(kvp.Key, Config))
                .Select(kvp => kvp.Value)
                .Union(featuresByConditionalConfigPropName
                    .Where(kvp => kvp.Value.conditionFunc(kvp.Key, Config))
                    .Select(kvp => kvp.Value.feature))
                .ForEach(ft =>
                {
#pragma warning disable CC0101 // Local function can be made static
                    void trackFeature(AppFeatures feature) => appCenter.TrackFeature(feature);
#pragma warning restore CC0101 // Local function can be made static

                    trackFeature(ft);
                });

            var scanningService = Resolver.Resolve<IScanningService>();
            var properties = new List<(string, string)>
            {
                ("Provider", scanningService.ServiceName),
                ("Type", scanningService.HasPhysicalScanner() ? "INTEGRATED" : "CAMERA"),
            };

            appCenter.TrackFeature(AppFeatures.FT_SCANNING, properties.ToArray());
        }

        internal static T GetValue<T>(string property, object owner)
        {
            // Looks up a public instance property by name on the owner's runtime type and casts
            // its value to T. Because the cast unboxes value types, T must match the property
            // type; for example, int is needed for NumberOfStopsAhead.
            return (T)owner.GetType().GetProperty(property).GetValue(owner);
        }

        /// <summary>
        /// Raised through EventUtil when configuration files fail to load. The Publishes attribute
        /// exposes it to the event broker as ConfigFilesLoadFailure.
        /// </summary>
        [Publishes("ConfigFilesLoadFailure")]
        public event EventHandler OnConfigFilesLoadFailure;
    }

}
