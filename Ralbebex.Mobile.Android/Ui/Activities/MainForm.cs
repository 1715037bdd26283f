using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Nfc;
using Android.OS;
using Android.Views;
using CarouselView.FormsPlugin.Android;
using Plugin.CurrentActivity;
using Xamarin.Auth.Presenters.XamarinAndroid;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Droid;
using GARVEVEX.Foundation.Core.Droid.Events;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Droid;
using GARVEVEX.Foundation.Ui.Controls.Droid;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Controls;
using Ralbebex.Mobile.Android.Ui.Services;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.UiControls;
using Ralbebex.Mobile.Ui.Core.Theme;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.App.Container;
using Ralbebex.Mobile.Ui.Views;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;
using Unity;

namespace Ralbebex.Mobile.Android.Ui.Activities
{
	/// <summary>
	/// The listed changes do not recreate the activity. SingleTask sends later intents to
	/// OnNewIntent on this instance.
	/// </summary>
	[Activity(ConfigurationChanges = ConfigChanges.Mcc | ConfigChanges.Mnc | ConfigChanges.Locale | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection, WindowSoftInputMode = SoftInput.AdjustPan, MainLauncher = false, Theme = "@style/MyTheme", LaunchMode = LaunchMode.SingleTask)]
	[IntentFilter(new[] { NfcAdapter.ActionNdefDiscovered }, Categories = new[] { "android.intent.category.DEFAULT" }, DataMimeType = "application/vnd.com.ralbebex.mobilelink")]
	public class MainForm : Xamarin.Forms.Platform.Android.FormsApplicationActivity
	{
		/// <summary>
		/// Id of the main service's foreground notification (apart from the route-update and message
		/// notifications, 0 and 1, and the GPS service's, 64).
		/// </summary>
		public const int SERVICE_NOTIFICATION_ID = 100;

		private ILocalizationService _localization;
		MainService MainService;
		private MainServiceConnection MainServiceConnection;
		private static global::Android.App.Notification AppNotification;
		public static bool IsActive { get; set; }

		private ILocalizationService Localization
		{
			get
			{
				// Resolved on first use, then cached.
				return _localization ?? (_localization = AppContainer.Container.Resolve<ILocalizationService>());
			}
		}

		/// <summary>
		/// Updates current theme
		/// </summary>
		private void UpdateTheme()
		{
			// Set theme to dark theme if device is in night mode (Android 10+) else light theme
			var theme = ((int)Build.VERSION.SdkInt > 28) && (Resources.Configuration.UiMode & UiMode.NightMask) == UiMode.NightYes ? AppTheme.Dark : AppTheme.Light;
			GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<Ralbebex.Mobile.Ui.Core.Theme.IThemeService>().SetTheme(theme);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Initialize controls
			GARVEVEX.Foundation.Ui.Controls.Droid.CustomControls.Init();
			Mobile.UiControls.Droid.CustomControls.Init();
			// Initialize Forms engine (Required before any call to any Xamarin.Forms related methods/controls)
			Xamarin.Forms.Forms.Init(this, bundle);

			// Log if any bundle is present
			AppContainer.Container.ResolveOrNull<ILoggerService>()?.Information("Initialized Xamarin Forms");
			if (bundle != null)
			{
				AppContainer.Container.ResolveOrNull<ILoggerService>()?.Information("Activity - OnCreate [Bundle is not null]");
			}

			// Initialize authentication process (required for initicating login with browser)
			AuthenticationConfiguration.Init(this, bundle);

			// Disable custom tabs closing message
			Xamarin.Auth.CustomTabsConfiguration.CustomTabsClosingMessage = null;

			// Initialize carousel renderer (Required before any call to any CarouselView related methods/controls)
			CarouselViewRenderer.Init();

			// Register activity in container
			AppContainer.Container.RegisterInstance<Context>(this);

			// Initialize current activity plugin
			CrossCurrentActivity.Current.Init(this, bundle);

			// Notify to xam plugins that a new activity is in execution
			SetActivityForXamPlugins(this);

			// Initialize scanning
			DroidScanningRegistrar.Initialize(Application);

			// Initialize dialogs
			GARVEVEX.Foundation.Ui.Dialogs.Droid.DroidDialogRegistrar.Initialize(Application);

			// Set window title
			Window.SetTitle(Localization.GetString("Common_AppName"));
			try
			{
				//The XamarinApplication Form will be the root application that is displayed
				var app = AppContainer.Container.Resolve<XamarinApplication<DashboardView>>();
				LoadApplication(app);

				// Set current theme
				UpdateTheme();

				// Trace version information
				LoggerUtil.LogAppVersionInfo();
			}
			catch (Exception ex)
			{
				AppContainer.Container.Resolve<ILoggerService>().Information("Start application error");
				var builder = new AlertDialog.Builder(this);
				builder.SetTitle(Localization.Format("Main_StartAppErrorTitle", Localization.GetString("Common_AppName")));
				builder.SetMessage(Localization.Format("Main_StartAppErrorText", Localization.GetString("Common_AppName")));
				builder.SetPositiveButton(Resource.String.butOk, new EventHandler<DialogClickEventArgs>((s, e) =>
				{
					// OnCreate carries on past a failed load. The startup exception is only raised
					// again when OK is tapped, from inside the click handler.
					throw ex;
				}));
				builder.Show();
			}

			//Send sync status if config file sync is forced
			if (!AppContainer.Container.Resolve<ILoginService>().IsLoggedIn && AppContainer.Container.Resolve<IActivationService>().IsDeviceActivated())
			{
				// A static flag, read by DashboardView when it starts.
				DashboardView.SendStartupSyncStatus = true;
			}

			// Register the activity
			AppContainer.Container.RegisterInstance(this as Activity);

			// Start the main service
			StartMainService();

			// Start GPS if needed
			StartGPSServiceIfNeeded();

			// Start battery monitoring
			AndroidBatteryMonitor.Start();

			// Handle received intent
			IntentHandler.HandleIntent(Intent);
		}

		/// <summary>
		/// Sets the specified activity instance in the XamPlugins
		/// </summary>
		/// <param name="activity"></param>
		private void SetActivityForXamPlugins(Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		private void StartGPSServiceIfNeeded()
		{
			// GPS starts only when it is enabled in configuration and a user is logged in.
			if (Resolver.Resolve<IConfiguration>().GpsEnabled && Resolver.Resolve<ILoginService>().IsLoggedIn)
			{
				Resolver.Resolve<IGpsListener>().OnStartListening(this, new StartGpsEventArgs());
			}
		}

		private void StopGPSService()
		{
			// if GPS service is active stop it
			AppContainer.Container.Resolve<IGpsListener>()?.OnStopListening(AppContainer.Container.Resolve<Activity>(), System.EventArgs.Empty);
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
		{
			// The permissions plugin must see the result as well as the base class.
			Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		private bool IsAppInTheBackground()
		{
			var avm = new ActivityManager.RunningAppProcessInfo();
			ActivityManager.GetMyMemoryState(avm);
			// Any importance other than Foreground counts as background, including
			// visible-but-not-focused.
			return avm.Importance != Importance.Foreground;
		}

		private void StartMainService()
		{
			//Bind to service
			var mainIntent = new Intent(this, typeof(MainService));
			MainServiceConnection = AppContainer.Container.Resolve<MainServiceConnection>();
			BindMainService(mainIntent);

			//Start MainService
			MainServiceConnection.ServiceConnected += async (s, e) =>
			{
				MainService = (e.Binder as MainServiceBinder).GetService();
				if (!MainService.IsRunning)
				{
					var inBackground = IsAppInTheBackground();
					//If app is started in background it means that MainForm is clicked in a notification -> from background state foreground service can't be started
					if ((int)Build.VERSION.SdkInt >= 28)
					{
						// Keep waiting for the app to be in the foreground
						int loop = 0;
						// At most 21 checks and 20 one-second delays, so about 20 s. If the loop
						// runs out, inBackground keeps the last check's result (true) and the
						// service is not started.
						while ((inBackground = IsAppInTheBackground()) && loop++ < 20)
							await Task.Delay(1000);
					}

					if (!inBackground)
					{
						// The same intent was used to bind with no action. The action marks this
						// as the start request.
						mainIntent.SetAction("StartService");
						// The container must fill the bound instance's dependencies before the
						// service is started.
						AppContainer.Container.BuildUp(MainService);
						StartService(mainIntent);
					}
					else
					{
						Resolver.Resolve<ILoggerService>().Warning("Unable to start main service");
					}
				}
			};
		}

		private void BindMainService(Intent intent = null)
		{
			// Rebinds from OnStart use a plain intent with no action.
			var bindingIntent = intent ?? new Intent(this, typeof(MainService)); ;
			// No-op until StartMainService has resolved the connection. AutoCreate creates the
			// service if it is not running.
			if (MainServiceConnection != null)
				BindService(bindingIntent, MainServiceConnection, Bind.AutoCreate);
		}

		private void UnbindMainService()
		{
			if (MainServiceConnection != null)
				UnbindService(MainServiceConnection);
		}

		public override void Finish()
		{
			// Cleanup runs before base.Finish, while the activity is still usable.
			FinishApp();
			base.Finish();
		}

		public override void FinishAndRemoveTask()
		{
			FinishApp();
			base.FinishAndRemoveTask();
		}

		private void FinishApp()
		{
			// StopForeground removes the foreground state and its notification but does not stop
			// the service.
			MainService?.StopForeground(true);

			StopGPSService();
		}

		protected override void OnDestroy()
		{
			AppContainer.Container.Resolve<ILoggerService>().Information($"Activity - OnDestroy, IsFinishing: {IsFinishing}");
			AndroidBatteryMonitor.Stop();

			base.OnDestroy();

			// There is a chance that the application will die on any configuration change due to the use of a big amount of heap memory
			if (!IsFinishing)
				AppContainer.Container.Resolve<ILoggerService>().Information($"Changing configurations: {ChangingConfigurations}");

			// Shutdown scanner
			AppContainer.Container.ResolveOrNull<IScanningService>()?.ShutdownScanner();

			// Workaround to stop Droid MediaPickerActivity if still running to prevent memory leaks
            ExtDevice.OnPlatform(() => { return; }, null, () => AppContainer.Container.Resolve<IPlatformSpecificService>().CloseMLX());
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);

			// The new intent is handled before any open camera activity is closed.
			IntentHandler.HandleIntent(intent);

			//If any activity of the MainForm is open close it
			CloseCameraActivity();
		}

		/// <summary>
		/// Closes camera the opened camera activity (Only used when cliking on dashboard notifications while any camera acivity is open).
		/// use reflection to force MediaPickerActivity to close, cancelling picture taking
		/// </summary>
		private void CloseCameraActivity()
		{
            try
            {
                // Reflection into the plugin's private members. If any of these names or
                // signatures change, this throws and is only logged below. The args type is taken
                // from the handler's second parameter; the first is the sender.
                var mediaPickedEvent = typeof(Plugin.Media.MediaPickerActivity).GetEvent("MediaPicked", BindingFlags.Static | BindingFlags.NonPublic);
                var mediaPickedEventArgsType = mediaPickedEvent.EventHandlerType.GetMethod("Invoke").GetParameters().Skip(1).First().ParameterType;

                // The plugin's private counter minus one, e.g. counter 5 gives request 4, the most
                // recent request.
                var requestId = (int)Plugin.Media.CrossMedia.Current.GetType().GetField("requestId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Plugin.Media.CrossMedia.Current) - 1;

                // Constructor arguments are passed by position, so they must match the args type's
                // parameter order.
                var eventArgs = Activator.CreateInstance(mediaPickedEventArgsType, new object[] { requestId, true, null });

                var media = typeof(Plugin.Media.MediaPickerActivity);
                var onMediaPicked = media.GetMethod("OnMediaPicked", BindingFlags.Static | BindingFlags.NonPublic);
                onMediaPicked.Invoke(null, new[] { eventArgs });
			}
			catch(Exception e)
            {
                AppContainer.Container.Resolve<ILoggerService>().Warning("Unable to close MediaPickerActivity", e);
            }
		}

		protected override void OnStop()
		{
			base.OnStop();

			IsActive = false;
			AppContainer.Container.ResolveOrNull<ILoggerService>()?.Information("Activity - OnStop");
			// Unbinding on stop and rebinding on start leaves a started service running.
			UnbindMainService();
		}

		protected override void OnStart()
		{
			base.OnStart();

			IsActive = true;
			AppContainer.Container.ResolveOrNull<ILoggerService>()?.Information("Activity - OnStart");
			BindMainService();

			// Notify to xam plugins that current activity has changed
			SetActivityForXamPlugins(this);
		}

		protected override void OnPause()
		{
			base.OnPause();

			// IsActive is false whenever the activity is paused or stopped, even if it is still
			// visible.
			IsActive = false;
			AppContainer.Container.Resolve<IApplicationService>()?.OnPause();
			AppContainer.Container.ResolveOrNull<ILoggerService>()?.Information($"Activity - OnPause, IsFinishing: {IsFinishing}");

			// Pause scanner
			AppContainer.Container.ResolveOrNull<IScanningService>()?.OnPause();

		}

		protected override void OnResume()
		{
			base.OnResume();

			IsActive = true;
			AppContainer.Container.Resolve<IApplicationService>()?.OnResume();
			AppContainer.Container.ResolveOrNull<ILoggerService>()?.Information("Activity - OnResume");

			// Notify to xam plugins that current activity has changed
			SetActivityForXamPlugins(this);

			// Resume scanner
			AppContainer.Container.ResolveOrNull<IScanningService>()?.OnResume();

		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			// Any failure while saving is swallowed so state saving never blocks stopping. The
			// keys are read back in OnRestoreInstanceState.
			try
			{
				AppContainer.Container.ResolveOrNull<ILoggerService>().Information("Activity - Saving application state");

				//Save state
				base.OnSaveInstanceState(outState);
				var deviceInfo = AppContainer.Container.ResolveOrNull<IDeviceInfo>();
				// With no device info, no DriverId key is written, so a restore does not mark the
				// app as restarted.
				if (deviceInfo == null)
				{
					//Not logged in yet
					return;
				}
				var driverId = deviceInfo.DriverId;
				outState.PutString("DriverId", driverId);

				// Save last visited page
				var navigation = AppContainer.Container.ResolveOrNull<Xamarin.Forms.INavigation>();
				if (navigation != null)
				{
					if (navigation.NavigationStack.Any())
					{
						var page = navigation.NavigationStack.Last() as XContentPage;
						// Only the page type name is stored. It is logged on restore, not
						// navigated to.
						outState.PutString("lastpage", page.GetType().Name);
					}
				}
			}
			catch
			{
			}
		}

		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			var logger = AppContainer.Container.ResolveOrNull<ILoggerService>();
			logger?.Information("Activity - Loading application state");

			logger?.Information("Last opened screen: " + savedInstanceState.GetString("lastpage"));

			// IsRestarted is set only when a non-empty DriverId was saved.
			var appInfo = AppContainer.Container.ResolveOrNull<IApplicationInfo>();
			logger?.Information("DriverId: " + savedInstanceState.GetString("DriverId"));
			logger?.Debug($"AppInfo: {appInfo != null}");

			//restore driver id and other information
			if (appInfo != null && !string.IsNullOrEmpty(savedInstanceState.GetString("DriverId")))
				appInfo.IsRestarted = true;

			base.OnRestoreInstanceState(savedInstanceState);
		}

		public override void OnBackPressed()
		{
			// DoBack decides whether the default back handling runs.
			if (AppContainer.Container.ResolveOrNull<XamarinApplication<DashboardView>>().DoBack)
			{
				base.OnBackPressed();
			}
			else
			{
				//If logged in move task to background (do not exit the app)
				if (AppContainer.Container.Resolve<ILoginService>().IsLoggedIn)
				{
					// While logged in, back only hides the task, so the scanner and service stay
					// up.
					MoveTaskToBack(true);
					return;
				}

				// Shutdown scanner
				AppContainer.Container.ResolveOrNull<IScanningService>()?.ShutdownScanner();

				// Workaround to stop Droid MediaPickerActivity if still running to prevent memory leaks
				AppContainer.Container.Resolve<IPlatformSpecificService>().CloseMLX();
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Home is the toolbar up button.
			if (item.ItemId == global::Android.Resource.Id.Home)
			{
				AppContainer.Container.Resolve<ILoggerService>().Debug($"Navigation back pressed");

				try
				{
					var nav = AppContainer.Container.ResolveOrNull<Xamarin.Forms.INavigation>();
					if (nav != null)
					{
						if (nav.NavigationStack.Any())
						{
							var page = nav.NavigationStack.Last();
							if (page != null)
							{
								// The page gets the first chance to handle back. If it does not,
								// the base handling runs.
								return page.SendBackButtonPressed() || base.OnOptionsItemSelected(item);
							}
						}
					}
				}
				catch { }
			}

			// Also reached when resolving or reading the navigation stack throws.
			return base.OnOptionsItemSelected(item);
		}

        /// <summary>
        /// Creates the notification for the main activity
        /// </summary>
        /// <returns></returns>
		public static global::Android.App.Notification CreateNotificationForMainActivity()
		{
			// Created once and shared by all callers for the life of the process.
			if (AppNotification == null)
			{
				AppNotification = AppContainer.Container.Resolve<AndroidNotificationService>().GetCoreNotification();
			}

			return AppNotification;
		}
	}
}
