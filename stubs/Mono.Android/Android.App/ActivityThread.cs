// Stand-in for the Android runtime (Mono.Android): the app process's main thread (android.app.ActivityThread) that starts activities and services; the host program sets it up and drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.App
{
	public static class ActivityThread
	{
		static readonly List<Activity> activities = new List<Activity> ();
		static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service> ();
		static readonly Dictionary<IServiceConnection, Service> connections = new Dictionary<IServiceConnection, Service> ();
		static readonly Dictionary<string, Java.Lang.Object> systemServices = new Dictionary<string, Java.Lang.Object> ();
		static int startId;

		/// <summary>The app's package name (the manifest's).</summary>
		public static string PackageName { get; set; }
		/// <summary>The app's label (the manifest's).</summary>
		public static string Label { get; set; }
		/// <summary>The app's version name (the manifest's).</summary>
		public static string VersionName { get; set; } = "1.0";
		/// <summary>The folder that holds the app's private data (files, cache, databases).</summary>
		public static string DataDir { get; set; }
		public static PackageManager PackageManager { get; } = new PackageManager ();
		public static AssetManager Assets { get; set; } = new AssetManager (null);

		/// <summary>The app's activities (the manifest's), among which an implicit intent finds its target by their intent filters.</summary>
		public static List<Type> ActivityTypes { get; } = new List<Type> ();
		/// <summary>The other apps of the device: each takes (true) or leaves an implicit intent that no activity of the app filters.</summary>
		public static List<Func<Intent, bool>> OtherApps { get; } = new List<Func<Intent, bool>> ();

		/// <summary>The activities that are alive, the one in front last.</summary>
		public static IReadOnlyList<Activity> Activities => activities.ToList ();
		public static Activity Current => activities.LastOrDefault ();
		/// <summary>True while the task is in the background (MoveTaskToBack).</summary>
		public static bool InBackground { get; private set; }

		public static Java.IO.File Directory (string name)
		{
			var path = System.IO.Path.Combine (DataDir ?? System.IO.Path.GetTempPath (), name);
			System.IO.Directory.CreateDirectory (path);
			return new Java.IO.File (path);
		}

		public static Java.Lang.Object GetSystemService (string name)
		{
			lock (systemServices) {
				if (!systemServices.TryGetValue (name, out var service)) {
					service = name switch {
						Context.NotificationService => new NotificationManager (),
						Context.ActivityService => new ActivityManager (),
						Context.LocationService => new Android.Locations.LocationManager (),
						Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager (),
						_ => null,
					};
					systemServices [name] = service;
				}
				return service;
			}
		}

		/// <summary>Runs the action on the main thread, later (as a posted message).</summary>
		public static void Post (Action action)
		{
			var main = Application.SynchronizationContext;
			if (main == null)
				action ();
			else
				main.Post (_ => action (), null);
		}

		/// <summary>Starts the activity the intent names, on the main thread, as the system does after the caller's callback returns.</summary>
		public static void StartActivity (Context from, Intent intent)
		{
			if (intent.ComponentType == null && (intent.Data != null || intent.Type != null)) {
				// An implicit intent: the app's activity whose intent filter takes its action and scheme (or MIME type), else another app.
				var filtered = ActivityTypes.FirstOrDefault (t => t.GetCustomAttributes<IntentFilterAttribute> ().Any (f =>
					f.Actions.Contains (intent.Action) && (intent.Data == null ? f.DataMimeType == intent.Type : (f.DataSchemes ?? new [] { f.DataScheme }).Contains (intent.Data.Scheme))));
				if (filtered == null) {
					if (!OtherApps.Any (app => app (intent)))
						ToInstalledApp (intent);
					return;
				}
				intent.SetClass (from, filtered);
			}
			if (intent.ComponentType == null || !typeof (Activity).IsAssignableFrom (intent.ComponentType)) {
				ToInstalledApp (intent);
				return;
			}
			Post (() => Launch (intent));
		}

		/// <summary>An activity of another app: the installed app the intent is for takes it (from a chooser, the first app that takes the chosen intent, as the user picks it).</summary>
		static void ToInstalledApp (Intent intent)
		{
			var target = intent.Action == Intent.ActionChooser ? intent.Extras?.Get (Intent.ExtraIntent) as Intent ?? intent : intent;
			var app = InstalledApp.For (target, a => a.Activities).FirstOrDefault ();
			if (app?.Receive != null)
				Post (() => app.Receive (target));
		}

		public static void Broadcast (Intent intent, string receiverPermission)
		{
			foreach (var app in InstalledApp.For (intent, a => a.Receivers).Where (a => receiverPermission == null || a.Permissions.Contains (receiverPermission)))
				if (app.Receive != null)
					Post (() => app.Receive (intent));
		}

		static void Launch (Intent intent)
		{
			var type = intent.ComponentType;
			var attribute = type.GetCustomAttribute<ActivityAttribute> ();
			var existing = activities.FirstOrDefault (a => a.GetType () == type && !a.IsFinishing);
			var single = attribute != null && attribute.LaunchMode != LaunchMode.Multiple;
			var previous = Current;
			InBackground = false;
			if (existing != null && (single || intent.Flags.HasFlag (ActivityFlags.SingleTop) || intent.Flags.HasFlag (ActivityFlags.ClearTop))) {
				foreach (var above in activities.SkipWhile (a => a != existing).Skip (1).Reverse ().ToList ())
					above.Finish ();
				if (previous == existing)
					existing.PerformPause ();
				existing.PerformNewIntent (intent);
				if (previous == existing)
					existing.PerformResume ();
				return;
			}
			previous?.PerformPause ();
			var activity = (Activity) Activator.CreateInstance (type, true);
			activity.Intent = intent;
			activities.Add (activity);
			activity.PerformCreate (null);
			if (activity.IsFinishing)
				return;
			activity.PerformStart ();
			activity.PerformResume ();
			if (previous != null && !previous.IsFinishing) {
				previous.PerformStop ();
				if (previous.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true)
					previous.Finish ();
			}
		}

		internal static void Finish (Activity activity)
		{
			Post (() => {
				var wasFront = activity == Current;
				if (wasFront)
					activity.PerformPause ();
				activity.PerformStop ();
				activity.PerformDestroy ();
				activities.Remove (activity);
				if (wasFront && Current != null && !InBackground) {
					Current.PerformStart ();
					Current.PerformResume ();
				}
			});
		}

		internal static void MoveTaskToBack ()
		{
			Post (() => {
				if (InBackground || Current == null)
					return;
				InBackground = true;
				Current.PerformPause ();
				Current.PerformStop ();
			});
		}

		/// <summary>Brings the task back to the front (the user opens the app again).</summary>
		public static void MoveTaskToFront ()
		{
			if (!InBackground || Current == null)
				return;
			InBackground = false;
			Current.PerformStart ();
			Current.PerformResume ();
		}

		static Service GetService (Intent intent, bool create)
		{
			var type = intent.ComponentType;
			if (!IsService (intent))
				return null;
			lock (services) {
				if (!services.TryGetValue (type, out var service) && create) {
					service = (Service) Activator.CreateInstance (type, true);
					services [type] = service;
					service.OnCreate ();
				}
				return service;
			}
		}

		/// <summary>The service starts (created when it is not running) and hears of the intent, on the main thread.</summary>
		public static ComponentName StartService (Intent intent)
		{
			if (!IsService (intent))
				return null;
			Post (() => GetService (intent, true).OnStartCommand (intent, 0, Interlocked.Increment (ref startId)));
			return intent.Component;
		}

		public static bool StopService (Intent intent)
		{
			var service = GetService (intent, false);
			if (service != null)
				StopService (service);
			return service != null;
		}

		internal static void StopService (Service service)
		{
			lock (services) {
				if (!services.Remove (service.GetType ()))
					return;
			}
			service.OnDestroy ();
			service.StopForeground (true); // a stopped service's notification goes with it
		}

		/// <summary>On the main thread: creates the service when asked (AutoCreate) and hands its binder to the connection.</summary>
		public static bool BindService (Intent intent, IServiceConnection connection, Bind flags)
		{
			if (!IsService (intent)) {
				// A service of another app: the installed app the intent names hands over its binder.
				var binder = intent.Package == null ? null : InstalledApp.Named (intent.Package)?.Bind?.Invoke (intent);
				if (binder != null)
					Post (() => connection.OnServiceConnected (new ComponentName (intent.Package, intent.Action), binder));
				return binder != null;
			}
			Post (() => {
				var service = GetService (intent, flags.HasFlag (Bind.AutoCreate));
				if (service == null)
					return;
				lock (connections)
					connections [connection] = service;
				connection.OnServiceConnected (intent.Component, service.OnBind (intent));
			});
			return true;
		}

		static bool IsService (Intent intent) => intent.ComponentType != null && typeof (Service).IsAssignableFrom (intent.ComponentType);

		public static void UnbindService (IServiceConnection connection)
		{
			lock (connections)
				connections.Remove (connection);
		}
	}
}
