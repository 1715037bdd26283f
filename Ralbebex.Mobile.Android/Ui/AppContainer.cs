/*
 * Builds the app's single dependency container on first access and registers the Android
 * implementations into it: platform, storage, database, printing, network, notification,
 * navigation, sign-on and encryption services. It also records application, device and system
 * details such as version, region, model, device id and screen size in density-independent units.
 * It can drop the database exposed by I2020DatabaseService. Screen sizes are only available once
 * platform info has been added.
 */
using Android.Content.Res;
using Android.OS;
using Android.Util;
using GARVEVEX.Foundation.Ui.Dialogs.Droid;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Android.Ui.Activities;
using Ralbebex.Mobile.Android.Ui.Services;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Persistence.Services;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Persistence.SummaryForms.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Services;
using Ralbebex.Mobile.Ui.App.Container;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.UiControls.Droid.Interfaces;
using Ralbebex.Mobile.UiControls.Droid.Services;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Utilities;
using Unity;
using Xamarin.Forms;
using Plugin.Permissions.Abstractions;
using Acr.XamForms.SignaturePad;
using Unity.Lifetime;
using GARVEVEX.Foundation.AcrExt.SignaturePad.Droid;
using System;
using GARVEVEX.Foundation.Scanning.Droid;
using GARVEVEX.Foundation.Core.Droid;
using GARVEVEX.Foundation.Core.Droid.Services;
using Ralbebex.Mobile.Communication.Services;
using System.Diagnostics;
using Ralbebex.Mobile.Xrs.Interfaces;
using Ralbebex.Mobile.Xrs.Android.Source;
using GARVEVEX.Foundation.AcrExt.UserDialogs.Droid;
using GARVEVEX.Foundation.Geolocation.Droid.Services;
using GARVEVEX.Foundation.Geolocation.Droid.Utils;
using System.Net.Http;
using System.Net.Security;
using Java.Security;
using Java.Security.Cert;
using Javax.Net.Ssl;
using Xamarin.Android.Net;
using Android.Content;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;

namespace Ralbebex.Mobile.Android.Ui
{
	public class AppContainer : RegisteredBaseAppContainer
    {
		/// <summary>
		/// Shared by every AppContainer; set once by the Container getter and returned on every
		/// later read.
		/// </summary>
		static IUnityContainer _container;
        public int ScreenHeight
		{
			get
			{
				return screenHeight.Value;
			}
		}

		public int ScreenWidth
		{
			get
			{
				return screenWidth.Value;
			}
		}

		/// <summary>
		/// Created in AddPlatformInfo, so ScreenHeight and ScreenWidth throw a
		/// NullReferenceException if read before it runs.
		/// </summary>
		Lazy<int> screenHeight;
		Lazy<int> screenWidth;
        /// <summary>
        /// Permission set handed to the base registrar when platform types are registered.
        /// </summary>
        private Plugin.Permissions.Abstractions.Permission[] permissions = { Permission.Camera, Permission.Location, Permission.Phone, Permission.Storage };

        public static IUnityContainer Container
		{
			get
			{
				// _container is assigned before InitContainer runs. Registration code that reads
				// Container again, such as the text measurer build-up below, therefore gets this
				// same container instead of starting a second one.
				if (_container != null)
				{
					return _container;
				}
				_container = new UnityContainer()
					.AddNewExtension<GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension.SimpleEventBrokerExtension>();

				var appContainer = new AppContainer();
                appContainer.InitContainer(_container);
                

                return _container;
			}
		}

		#region RegisteredBaseAppContainer

		protected override void RegisterPlatformTypes(IUnityContainer container)
		{
            // Geolocation utilities call this delegate with a context and receive the main
            // activity notification; the context argument is ignored.
            GeolocationUtils.CreateOnStartNotification = (context) => MainForm.CreateNotificationForMainActivity();

            // base registration
            GARVEVEX.Foundation.Core.Droid.CoreRegistrarDroid.RegisterServices(permissions);

			// core ui service registrations
			Resolver.RegisterSingleton<IPlatformSpecificService, AndroidPlatformSpecificService>();
			Resolver.RegisterSingleton<IMLFileSystemService, AndroidFileSystemService>();
			Resolver.RegisterSingleton<IGlympseEnrouteFactory, AndroidGlympseEnrouteFactory>();
			Resolver.RegisterSingleton<IGlympseFactory, AndroidGlympseFactory>();

			Resolver.RegisterSingleton<IMediaPicker, MediaPicker>();
			Resolver.RegisterSingleton<ILayoutService, AndroidLayoutService>();

			// dialog service registrations
			DroidDialogRegistrar.RegisterServices();

			// database service registration
			Resolver.RegisterSingleton<IDatabaseService, DatabaseService>();
			Resolver.RegisterSingleton<IRoutingDatabaseService, RoutingDatabaseService>();
			Resolver.RegisterSingleton<ISummaryFormsDatabaseService, SummaryFormsDatabaseService>();
			Resolver.RegisterSingleton<IFieldDataDatabaseService, FieldDataDatabaseService>();
			Resolver.RegisterSingleton<IKeyValueStoreService, KeyValueStoreService> ();

			Resolver.RegisterSingleton<ISignatureService, ExtSignatureService>();

			Resolver.RegisterSingleton<GARVEVEX.Foundation.Geolocation.Interfaces.IGpsListener, AndroidGpsListener>();

			Resolver.RegisterType<IFormatReceiptService, FormatReceiptService>();
			// BuildUp injects container dependencies into the print service and text measurer
			// before each instance is registered as a singleton.
			Resolver.RegisterSingleton<IPrintService> (container.BuildUp(new AndroidPrintService()));
			Resolver.RegisterSingleton<ITextMeasurer> (Container.BuildUp(new AndroidTextMeasurer()));

			Resolver.RegisterSingleton<IPictureService, DroidPictureService>();
			Resolver.RegisterSingleton<IDrawableDictionary, UiDrawableDictionary>();
			Resolver.RegisterSingleton<INetworkService> (new NetworkService());
			Resolver.RegisterSingleton<ISmartFleetService, AndroidSmartFleetService>();
			// Resolved right after registration, so the current connection state is logged once
			// now and again on every StatusChanged event.
			var ntwSvc = Resolver.Resolve<INetworkService>();
			var logger = Resolver.Resolve<ILoggerService>();
			Action logConnectionStatus = () => logger.Information("Connection state: " + ntwSvc.GetConnectionStatusInfo());
			ntwSvc.StatusChanged += (s, e) => logConnectionStatus();
			logConnectionStatus();

			Resolver.RegisterSingleton<IXrsManager, AndroidXrsManager>();

			// Disable SSL warnings on lab
			Resolver.RegisterSingleton<HttpClientHandler> (new System.Net.Http.HttpClientHandler
			{
				ServerCertificateCustomValidationCallback = (httpMessageRequest, x509certificate, x509chain, sslPolicyErrors) =>
					{
						// The configured environment is read on each validation, so the Lab rule
						// follows the configuration at request time. Outside Lab, only a
						// certificate with no policy errors passes.
						if(Resolver.Resolve<IConfiguration>().ApplicationInfo.Environment == Core.Enums.Environment.Lab)
						{
							logger.Debug("Ignoring SSL cert validation error for LAB env");
							return true;
						}
						return sslPolicyErrors == SslPolicyErrors.None;
					}
			});

			Resolver.RegisterSingleton<ITransferStopsService, AndroidTransferStopsService>();
			// One notification service instance is registered both as NotificationService and
			// under its own type, so either lookup returns the same object.
			var notificationService = new AndroidNotificationService(container);
			Resolver.RegisterSingleton<NotificationService>(notificationService);
			Resolver.RegisterSingleton(notificationService);
			Resolver.RegisterSingleton<NavigationService>(new AndroidNavigationService(container));
			Resolver.RegisterType<ISsoAuthenticator, Ralbebex.Mobile.Android.Sso.AndroidSsoAuthenticator>();
			// The SSO deep links (login, logout) come back through the scheme of CustomUrlSchemeInterceptorActivity's intent filter.
			GARVEVEX.Foundation.Comms.CommsRegistrar.Initialize("com.ralbebex.mobilelink");
            // This key store replaces the shared encryption client handler whenever its set-up
            // sees a new certificate file or password.
            Resolver.RegisterSingleton<IFieldEncryptKeyStore, AndroidEncryptKeyStore>();
		}

		protected override void AddPlatformInfo(ApplicationInfo applicationInfo, DeviceInfo deviceInfo, SystemInfo systemInfo, IUnityContainer container)
		{
			applicationInfo.AppVersion = Resolver.Resolve<IPlatformSpecificService>().MLVersionFull();

			// An empty locale country falls back to the current region; otherwise a RegionInfo is
			// built from the country code.
			var region = global::Android.App.Application.Context.Resources.Configuration.Locale.Country;
			deviceInfo.CurrentRegion = string.IsNullOrEmpty(region) ? System.Globalization.RegionInfo.CurrentRegion : new System.Globalization.RegionInfo(region);
			deviceInfo.DeviceType = "Xamarin-Android";

			// Reading ScreenHeight right after creating the lazy forces the calculation now.
			// Pixels are divided by density and truncated, so 2160 px at density 2.625 gives 822.
			screenHeight = new Lazy<int>(() =>
			{
				DisplayMetrics displayMetrics = Resources.System.DisplayMetrics;
                return (int)(displayMetrics.HeightPixels / displayMetrics.Density);
			});
			deviceInfo.ScreenHeight = ScreenHeight;

			screenWidth = new Lazy<int>(() =>
			{
				DisplayMetrics displayMetrics = Resources.System.DisplayMetrics;
                return (int) (displayMetrics.WidthPixels / displayMetrics.Density);
            });
            deviceInfo.ScreenWidth = ScreenWidth;

            // Stores the density scale factor used above, such as 2.625, rather than a
            // dots-per-inch count.
            deviceInfo.ScreenDPI = Resources.System.DisplayMetrics.Density;

			// Null-conditional calls leave model and manufacturer null instead of throwing when
			// the build values are absent; otherwise surrounding spaces are trimmed.
			systemInfo.DeviceModel = global::Android.OS.Build.Model?.Trim();
			systemInfo.DeviceManufacturer = global::Android.OS.Build.Manufacturer?.Trim();
			// OSVersion stays null when the resolver yields no platform service.
			systemInfo.OSVersion = Resolver.Resolve<IPlatformService>()?.OSInfo;
            systemInfo.OSSdkInt = (int)Build.VERSION.SdkInt;

			deviceInfo.DeviceId = Core.Util.DeviceIdUtil.GetDeviceId();

			DroidScanningRegistrar.RegisterServices();
		}

		protected override void Drop2020Db()
		{
			var db2020 = Resolver.Resolve<I2020DatabaseService>();
			// Nothing is dropped when no such database service can be resolved.
			if (db2020 != null)
				db2020.DropDatabase(true);
			
		}

		#endregion
	}
}
