/*
 * Builds the app's Unity dependency container. InitContainer points Resolver at the given
 * container, registers the shared communicators, services, persistence types and module
 * registrars, then lets a platform subclass add or replace registrations through
 * RegisterPlatformTypes. If an activation file exists, it reads the saved configuration and
 * activation files, fills ApplicationInfo, DeviceInfo and SystemInfo from them and from
 * AddPlatformInfo, and registers those objects as instances. Before finishing, it compares the
 * installed app version with the one stored in the database and drops the local databases on a
 * mismatch. It then resolves the container-controlled singletons so their constructors run at
 * startup.
 */
using System;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Unity.Lifetime;

namespace Ralbebex.Mobile.Ui.App.Container
{
    /// <summary>
    /// Subclasses are the platform-specific containers: the abstract members must be supplied, and
    /// the virtual ones are empty hooks called at fixed points of InitContainer.
    /// </summary>
    public abstract class BaseAppContainer
    {
        /// <summary>
        /// Called after all common registrations and before the config files are read. A
        /// registration here for the same type and name therefore replaces the default made above,
        /// since later registrations win in Unity, and the FieldEncryptKeyStore check below sees
        /// it.
        /// </summary>
        protected abstract void RegisterPlatformTypes(IUnityContainer container);
        /// <summary>
        /// Receives the info objects after activation content has been extracted and before they
        /// are registered, so values set here end up in the registered instances.
        /// </summary>
        protected abstract void AddPlatformInfo(Mobile.Core.Models.ApplicationInfo applicationInfo, Mobile.Core.Models.DeviceInfo deviceInfo, Mobile.Core.Models.SystemInfo systemInfo, IUnityContainer container);

        /// <summary>
        /// Runs after the version check may have dropped the databases and before the eager
        /// singleton resolution, so singletons registered here are also created at startup.
        /// </summary>
        protected virtual void RegisterAppSingleton(IUnityContainer container)
        {
        }

        protected virtual void InitContainer(IUnityContainer container)
        {
            // A null container fails at once, before Resolver is pointed at anything.
            if (container == null) throw new ArgumentNullException(nameof(container));

            // Set before any registration, so that the Resolver calls below and the direct
            // container calls later in this method refer to this one container.
            Resolver.SetResolver(container);


            // Communicator
            InitUiTypes();
            // ICommunicator gets several registrations: named ones here, on the next line and in
            // the Perform block, plus the unnamed one after them. In Unity the unnamed one is what
            // a plain Resolve of ICommunicator returns, and the named ones do not replace it.
            Resolver.RegisterSingleton<Communication.Interfaces.ICommunicator, Communication.Services.WGlnCommunicator<Persistence.Entities.MessageQueueEntity>>("WGlnCommunicator");
            Resolver.RegisterSingletonByName<Communication.Interfaces.ICommunicator, Communication.Demo.Services.WGlnDemoCommunicator>();
            Resolver.RegisterSingleton<Communication.Interfaces.ICommunicator, Communication.Services.Communicator>();
            // IImageMediaCommunicator follows the same pattern: two named registrations and one
            // unnamed default.
            Resolver.RegisterSingleton<Communication.Interfaces.IImageMediaCommunicator, Communication.Services.ImageMediaConnectedCommunicator<Persistence.Entities.MessageQueueEntity>>("ImageMediaConnectedCommunicator");
            Resolver.RegisterSingletonByName<Communication.Interfaces.IImageMediaCommunicator, Communication.Demo.Services.ImageMediaDemoCommunicator>();
            Resolver.RegisterSingleton<Communication.Interfaces.IImageMediaCommunicator, Communication.Services.ImageMediaCommunicator>();

            // Perform extensions
            Resolver.RegisterSingletonByName<Communication.Interfaces.ICommunicator, Communication.Perform.Services.PerformLinkCommunicator>();
            Resolver.RegisterSingleton<Persistence.Routing.Services.I2020DatabaseService, Persistence.Routing.Services.T2020DatabaseService>();
            Resolver.RegisterType<Mobile.Core.Interfaces.ILegacyFormatReceiptService, Communication.Perform.Services.LegacyFormatReceiptService>();


            Resolver.RegisterSingleton<Communication.Interfaces.IDemoService, Communication.Demo.Services.DemoService>();
            Resolver.RegisterSingleton<Communication.Rest.Interfaces.IRestGeotabCommunicator, Communication.Rest.Services.RestGeotabCommunicator>();
            // The DVIR, geolocation and core registrars add their own registrations to the same
            // container at this point in the sequence.
            Ralbebex.Mobile.Dvir.Services.DvscRegistrar.RegisterServices();

            GARVEVEX.Foundation.Geolocation.GeolocationRegistrar.RegisterServices();

            GARVEVEX.Foundation.Core.CoreRegistrar.RegisterServices(new GARVEVEX.Foundation.Core.Interfaces.ILocalizationDictionary[] { new Ralbebex.Mobile.Ui.Localization.MLDictionary(), new Ralbebex.Mobile.Ui.FieldData.Localization.FDDictionary(), new Ralbebex.Mobile.Ui.Dvir.Localization.DvirDictionary() } );

            Resolver.RegisterSingleton<Communication.Interfaces.ILoadBalancer, Communication.Services.LoadBalancer>();

            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IConfiguration, Mobile.Core.Models.Configuration>();
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IApplicationService, Mobile.Core.Services.ApplicationService>();
            Resolver.RegisterSingleton<Communication.Interfaces.IActivationService, Communication.Services.ActivationService>();
            Resolver.RegisterSingleton<Communication.Interfaces.ILoginService, Communication.Services.LoginService>();
            Resolver.RegisterSingleton<Communication.Interfaces.ISyncService, Communication.Services.SyncService>();


            Resolver.RegisterSingleton<Communication.Interfaces.IPollService, Routing.Services.MLPollService>();
            Resolver.RegisterSingleton<Communication.Interfaces.IAuthTicketService, Communication.Services.AuthTicketService>();

            Resolver.RegisterSingleton<Routing.Interfaces.IRoutingService, Routing.Services.RoutingService>();
            Resolver.RegisterSingleton<Routing.Interfaces.IGeosenseService, Routing.Services.GeosenseService>();
            Resolver.RegisterSingleton<Routing.Interfaces.IScanRouteService, Routing.Services.ScanRouteService>();
            Resolver.RegisterSingleton<Routing.Interfaces.IReconcileService, Routing.Services.ReconcileService>();
            Resolver.RegisterSingleton<Routing.Interfaces.ICustomerService, Routing.Services.CustomerService>();
            Resolver.RegisterSingleton<Routing.Interfaces.IAdHocPaymentService, Routing.Services.AdHocPaymentService>();
            Resolver.RegisterSingleton<Communication.Interfaces.IWGlnProfileService, Communication.Services.WGlnProfileService>();
            Resolver.RegisterSingleton<Ui.Helpers.StopUtil, Ui.Helpers.StopUtil>();
            Resolver.RegisterSingleton<Routing.Interfaces.IStatusMessageBroadcastService, Routing.Services.StatusMessageBroadcastService>();

            Resolver.RegisterSingleton<Communication.Interfaces.ISsoService, Communication.Services.SsoService>();
            Resolver.RegisterSingleton<Communication.Rest.Interfaces.IGeotabVinSyncService, Communication.Rest.Services.GeotabVinSyncService>();
            Resolver.RegisterSingleton<Communication.Interfaces.IBrowserRedirectService, Communication.Services.BrowserRedirectService>();
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.ISsoAuthTicketService, Persistence.Services.SsoAuthTicketService>();
            Resolver.RegisterSingleton<Communication.Interfaces.IAdditionalInfoService, Communication.Services.AdditionalInfoService>();

            Resolver.RegisterSingleton<GARVEVEX.Foundation.Geolocation.Interfaces.ILocationService, Routing.Services.LocationService>();
            Resolver.RegisterSingleton<Routing.Interfaces.ITextMessageService, Routing.Services.TextMessageService>();


            Resolver.RegisterSingleton<Ralbebex.Mobile.FieldData.Interfaces.IFieldDataUiService, Ui.FieldData.Services.FieldDataUiService>();
            Resolver.RegisterSingleton<Ralbebex.Mobile.FieldData.Interfaces.IFieldDataReceiver, Ralbebex.Mobile.FieldData.Services.FieldDataReceiver>();
            Resolver.RegisterSingleton<Ralbebex.Mobile.FieldData.Interfaces.IFieldDataSqlService, Persistence.FieldData.Services.FieldDataServiceSQLite>();
            Resolver.RegisterSingleton<Routing.Model.Interfaces.IFieldDataLoadingService, Routing.Services.ReceiptFieldDataLoadingService>();

            Resolver.RegisterSingleton<Ralbebex.Mobile.SummaryForms.Interfaces.ISummaryFormsSqlService, Persistence.SummaryForms.Services.SummaryFormsSqlService>();
            Resolver.RegisterSingleton<Ralbebex.Mobile.SummaryForms.Interfaces.ISummaryFormsReceiver, Ralbebex.Mobile.SummaryForms.Services.SummaryFormsReceiver>();
            Resolver.RegisterSingleton<Ralbebex.Mobile.SummaryForms.Interfaces.ISummaryFormsUiService, Ui.SummaryForms.Services.SummaryFormsUiService>();

            Resolver.RegisterSingleton<Ui.Interfaces.IOdometerService, Ui.Services.OdometerService>();
            Resolver.RegisterSingleton<Routing.Interfaces.IOdometerConfigService, Routing.Services.OdometerConfigService>();

            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IConfirmNotificationContactsService, Ui.Services.ConfirmNotificationContactsService>();
            Resolver.RegisterSingleton<Routing.Interfaces.IDriverOptionsService, Routing.Services.DriverOptionsService>();



            Resolver.RegisterSingleton<UiControls.Interfaces.IStyleService, Ui.Services.StyleService>();
            Resolver.RegisterSingletonByName<UiControls.Interfaces.IStyleDictionary, Ui.Localization.MLStyleDictionary>();

            Resolver.RegisterSingleton<Ui.Interfaces.IFormatService, Ui.Services.FormatService>();

            Resolver.RegisterSingleton<Mobile.Core.Interfaces.ISettingsService, Ui.Services.SettingsService>();
            Resolver.RegisterSingleton<Ui.Interfaces.IPhoneNumberService, Ui.Services.PhoneNumberService>();

            // Empty by default; subclasses register their view models at this point.
            RegisterViewModels();

            // Dependency for DVIR and GlympseEnroute functionality
            Resolver.RegisterSingleton <Ralbebex.Mobile.Dvir.Interfaces.IDvscUiService, Ui.Services.DvscUiService>();
            Resolver.RegisterSingleton<Persistence.Dvir.Interfaces.IDvirDatabaseService, Persistence.Dvir.Services.DvirDatabaseService>();
            Resolver.RegisterSingleton<Persistence.Dvir.Interfaces.IDvirSqlService, Persistence.Dvir.Services.DvirSqlService>();
            Resolver.RegisterSingleton<Ralbebex.Mobile.Dvir.Interfaces.IDvirPollService, Ralbebex.Mobile.Dvir.Services.DvirPollService>();
            Resolver.RegisterSingleton<Ralbebex.Mobile.Dvir.Interfaces.IInspectionService, Ralbebex.Mobile.Dvir.Services.InspectionService>();
            Resolver.RegisterSingleton<Ralbebex.Mobile.Dvir.Interfaces.IAssetStateService, Ralbebex.Mobile.Dvir.Services.AssetStateService>();
            Resolver.RegisterSingleton<GlympseInterfaces.IGlympseService, GlympseServices.LegacyGlympseService>();
            Resolver.RegisterSingleton<GlympseInterfaces.IGlympseEnrouteService, GlympseServices.GlympseEnrouteService>();

            // Service for media image file queue processing
            Resolver.RegisterSingleton<Persistence.Interfaces.IImageServerMediaDBService, Persistence.Services.ImageServerMediaDBService>();

            // Upload media service
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IUploadMediaService, Ui.Services.UploadMediaService>();

            // Service for customer signature image file processing
            Resolver.RegisterSingleton<Persistence.Interfaces.ICustomerSignatureService, Persistence.Services.CustomerSignatureService>();

            Resolver.RegisterSingleton<Routing.Interfaces.IRouteUpdateManager, Routing.Helpers.RouteUpdateManager>();
            // Devices without NFC keep this; the platform registers its own transfer service below.
            Resolver.RegisterSingleton<Routing.Interfaces.ITransferStopsService, Routing.Interfaces.DefaultTransferStopsService>();

            Resolver.RegisterType<Ralbebex.Mobile.FieldData.Entities.IFieldDataField, Persistence.FieldData.Entities.FieldDataField>();
            Resolver.RegisterType<Ralbebex.Mobile.FieldData.Entities.IFieldDataForm, Persistence.FieldData.Entities.FieldDataForm>();
            Resolver.RegisterType<Ralbebex.Mobile.FieldData.Entities.IFieldDataValue, Persistence.FieldData.Entities.FieldDataValue>();
            Resolver.RegisterType<Ralbebex.Mobile.FieldData.Entities.IFieldDataImage, Persistence.FieldData.Entities.FieldDataImage>();
            Resolver.RegisterType<Ralbebex.Mobile.FieldData.Entities.IFollowUpField, Persistence.FieldData.Entities.FollowUpField>();
            Resolver.RegisterType<Ralbebex.Mobile.FieldData.Entities.IFieldDataFormInstance, Persistence.FieldData.Entities.FieldDataFormInstance>();

            // Xrs
            Resolver.RegisterSingleton<Xrs.Interfaces.IXrsService,Xrs.Services.XrsService>();
            Resolver.RegisterType<Xrs.Interfaces.IXrsManager, Xrs.Services.StubXrsManager>();

            // GARVEVEX
            Resolver.RegisterSingleton<GARVEVEX.Foundation.Core.Interfaces.IProgressIndicator, GARVEVEX.Foundation.Core.Interfaces.NoProgressIndicator>();
            Resolver.RegisterSingleton<GARVEVEX.Foundation.Core.Interfaces.IPermissionService>(new GARVEVEX.Foundation.Core.Interfaces.DefaultPermissionService());
            // AppInfoUtil is resolved right here, so it and its dependencies are built now, before
            // RegisterPlatformTypes runs. Anything its constructor needs must already be
            // registered, and a platform registration made later cannot change what it received.
            Resolver.RegisterSingleton<GARVEVEX.Foundation.Core.Interfaces.IAppInfoUtil>(Resolver.Resolve<Routing.Helpers.AppInfoUtil>());

            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IBreakTimer, Mobile.Core.Util.MandatoryBreakTimer>();

            RegisterPlatformTypes(container);

            // Register the default FieldEncryptKeyStore unless a platform specific one was already registered
            if (!container.IsRegistered<Mobile.Core.Interfaces.IFieldEncryptKeyStore>())
            {
                // The portable store is only a fallback; registering it unconditionally would
                // replace a store the platform had set.
                container.RegisterSingleton<Mobile.Core.Interfaces.IFieldEncryptKeyStore, Mobile.Core.Models.FieldEncryptKeyStorePortable>();
            }

            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IFieldEncryptionService, Mobile.Core.Services.FieldEncryptionService>();


            // Resolved only after the platform registrations have run.
            var mlFileSystemService = Resolver.Resolve<Mobile.Core.Interfaces.IMLFileSystemService>();

            // Stays null when there is no activation file, or when reading fails before the
            // activation file itself is read. The extraction step below is then skipped, and the
            // info objects keep their defaults.
            string activationXml = null;
            if (mlFileSystemService.ActivationFileExists)
            {
                // The reads run in order, and a FileLoadException from any of them skips the rest,
                // while objects already registered stay registered. For example, if
                // ReadServersConfig fails, both earlier configs are in the container, but the
                // servers config and activationXml are not.
                try
                {
                    //After activation this has been saved to the device
                    var mlConfigMasterData = mlFileSystemService.ReadMLConfig();
                    // A null read result leaves its type unregistered rather than registering
                    // null.
                    RegisterIfNotNull(container, mlConfigMasterData);

                    var mlConfigMasterMaster = mlFileSystemService.ReadMasterData();
                    RegisterIfNotNull(container, mlConfigMasterMaster);

                    var serversConfig = mlFileSystemService.ReadServersConfig();
                    RegisterIfNotNull(container, serversConfig);


                    activationXml = mlFileSystemService.ReadActivationFile();
                }
                catch (Mobile.Core.Exceptions.FileLoadException)
                {
                    // The failure is recorded as a flag on the file system service, and startup
                    // continues with the default info objects.
                    Resolver.Resolve<Mobile.Core.Interfaces.IMLFileSystemService>().ConfigFilesCorrupted = true;
                }
            }

            // Defaults for an unactivated device; ExtractContent overwrites them from the
            // activation XML when one was read.
            var applicationInfo = new Mobile.Core.Models.ApplicationInfo
            {
                AppName = "MobileLink X",
                ApplicationMode = Mobile.Core.Enums.ApplicationMode.SingleServerWithGroups,
                Environment = Mobile.Core.Enums.Environment.Production,
                ServiceUrl = string.Empty,
                OrderUrl = string.Empty
            };

            var deviceInfo = new Mobile.Core.Models.DeviceInfo
            {
                OrgId = string.Empty,
                GroupId = string.Empty,
                GroupName = string.Empty,
                Password = string.Empty,
                DriverPassword = string.Empty,
                DriverPasswordSet = string.Empty
            };

            if (activationXml != null)
            {
                Communication.Services.ActivationFile.ExtractContent(activationXml, applicationInfo, deviceInfo);
                // The device name is compared case-insensitively with the value OnPlatform picks
                // from "iOS" and "Android", so a name of "android" matches "Android". A device
                // named only after its platform gets its DeviceId as its name, and outside demo
                // mode DeviceIdUtil.UpdateDeviceId is called with that id.
                if (deviceInfo.DeviceName.Equals(GARVEVEX.Foundation.Ui.Controls.Utilities.ExtDevice.OnPlatform("iOS", "Android"),StringComparison.InvariantCultureIgnoreCase))
                {
                    deviceInfo.DeviceName = deviceInfo.DeviceId;
                    if (!applicationInfo.IsDemoMode)
                    {
                        Mobile.Core.Util.DeviceIdUtil.UpdateDeviceId(deviceInfo.DeviceId);
                    }
                }
            }

            // Starts empty; AddPlatformInfo is the only place in this method that fills it.
            var systemInfo = new Mobile.Core.Models.SystemInfo();

            AddPlatformInfo(applicationInfo, deviceInfo, systemInfo, container);

            // Registered as instances after the platform has filled them, so every resolve returns
            // these same objects.
            container.RegisterInstance<Mobile.Core.Interfaces.Models.IApplicationInfo>(applicationInfo);
            container.RegisterInstance<Mobile.Core.Interfaces.Models.IDeviceInfo>(deviceInfo);
            container.RegisterInstance<Mobile.Core.Interfaces.Models.ISystemInfo>(systemInfo);

            // Runs after the info objects are registered and before RegisterAppSingleton and the
            // eager resolution. A version update therefore drops the stores before the remaining
            // singletons are constructed.
            DropDBAndReactivateIfNecessary(container);
            RegisterAppSingleton(container);

            //Enable app singleton startup until refactoring is complete
            container.Registrations.Where(r => r.LifetimeManager.GetType() == typeof(ContainerControlledLifetimeManager)).ToList().ForEach(r => container.Resolve(r.RegisteredType, r.Name));
        }

        /// <summary>
        /// Registers under the static type argument T, which here is the return type of the file
        /// system read method.
        /// </summary>
        private void RegisterIfNotNull<T>(IUnityContainer container, T tdata)
        {
            if (tdata != null)
            {
                container.RegisterInstance<T>(tdata);
            }
        }

        protected virtual void InitUiTypes()
        {

        }

        protected virtual void RegisterViewModels()
        {
        }
        /// <summary>
        /// Empty hook, called only when the stored and installed versions differ, after the other
        /// stores have been dropped.
        /// </summary>
        protected virtual void Drop2020Db()
        {
        }

        private void DropDBAndReactivateIfNecessary(IUnityContainer container)
        {
            // Splits the full version on dots into major, minor and build, and missing parts
            // become "-". For example, "4.2" gives major 4, minor 2 and build "-", and "4" gives
            // 4, "-" and "-". Parts beyond the third are ignored.
            var components = Resolver.Resolve<Mobile.Core.Interfaces.IPlatformSpecificService>().MLVersionFull().Split('.');
            var dataBaseService = Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.IDatabaseService>();
            // The stored version row; null on a fresh database.
            var dbv = dataBaseService.FirstOrDefault<Persistence.Entities.VersionEntity>();
            var instv = new Persistence.Entities.VersionEntity { MajorVersion = components[0], MinorVersion = components.Count() > 1 ? components[1] : "-", BuildVersion = components.Count() > 2 ? components[2] : "-" };

            // With no stored row, the installed version counts as the stored one, so a first start
            // drops nothing.
            if (dbv == null)
            {
                dbv = instv;
            }

            // When Compare reports a difference, every local store is dropped: the main database,
            // routing, summary forms, field data, the key-value store and DVIR, followed by the
            // Drop2020Db hook.
            if (!dbv.Compare(instv))
            {
                Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.ILoggerService>().Information("Dropping database due a version update {0} -> {1}", dbv, instv);
                dbv = instv;

                dataBaseService.DropDatabase(true);
                Resolver.Resolve<Persistence.Routing.Services.IRoutingDatabaseService>().DropDatabase(true);
                Resolver.Resolve<Persistence.SummaryForms.Services.ISummaryFormsDatabaseService>().DropDatabase(true);
                Resolver.Resolve<Persistence.FieldData.Services.IFieldDataDatabaseService>().DropDatabase(true);
                Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.IKeyValueStoreService>().DropDatabase(true);
                Resolver.Resolve<Persistence.Dvir.Interfaces.IDvirDatabaseService>().DropDatabase(true);
                Drop2020Db();
            }

            // Written on every start. After a drop it records the installed version, so the next
            // start with the same build finds a match and keeps the data.
            dataBaseService.InsertOrReplace(dbv);
        }
    }
}
