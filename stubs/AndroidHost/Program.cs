// Stand-in for the Android system: runs the app head (Ralbebex.Mobile.Android) as a phone would, with the data folder as the app's storage; reads one user command a line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace AndroidHost
{
	static class Program
	{
		const string HeadAssembly = "Ralbebex.Mobile.Android";
		static readonly MainLoop main = new MainLoop ();
		static int exitCode;
		/// <summary>The app's launcher activity (the manifest's MAIN/LAUNCHER one).</summary>
		public static Type Launcher { get; private set; }

		static int Main (string [] args)
		{
			if (args.Length < 1) {
				Console.Error.WriteLine ("usage: AndroidHost <data folder>");
				return 2;
			}
			var dataDir = Path.GetFullPath (args [0]);
			Directory.CreateDirectory (dataDir);

			var head = Assembly.LoadFrom (Path.Combine (AppContext.BaseDirectory, HeadAssembly + ".dll"));
			Install (head, dataDir);
			main.Crashed += Crash;
			// HOST_TRACE set: every exception thrown in the app, caught or not, goes to standard error.
			if (Environment.GetEnvironmentVariable ("HOST_TRACE") != null)
				AppDomain.CurrentDomain.FirstChanceException += (s, e) => Console.Error.WriteLine ("FIRST CHANCE: " + e.Exception.GetType ().Name + ": " + e.Exception.Message + "\n" + e.Exception.StackTrace?.Split ('\n').FirstOrDefault ());

			main.Post (_ => Start (head), null);
			new Thread (ReadCommands) { IsBackground = true, Name = "input" }.Start ();
			main.Run ();
			// The app's own threads (its services' loops) end with the process.
			Environment.Exit (exitCode);
			return exitCode;
		}

		/// <summary>What the system knows of the app and the device before the app starts: the manifest, resources, assets and storage.</summary>
		static void Install (Assembly head, string dataDir)
		{
			var apk = Path.GetDirectoryName (head.Location);
			var manifest = XDocument.Load (Path.Combine (apk, "AndroidManifest.xml")).Root;
			XNamespace android = "http://schemas.android.com/apk/res/android";
			ActivityThread.PackageName = (string) manifest.Attribute ("package");
			ActivityThread.VersionName = (string) manifest.Attribute (android + "versionName");
			ActivityThread.DataDir = dataDir;
			ActivityThread.Assets = new AssetManager (Path.Combine (apk, "Assets"));
			Application.SynchronizationContext = main;

			// The app's resources: ids from the Resource classes of the head and its libraries, texts from res/values/strings.xml, layouts from res/layout.
			var texts = XDocument.Load (Path.Combine (apk, "Resources", "values", "strings.xml")).Root.Elements ("string")
				.ToDictionary (e => (string) e.Attribute ("name"), e => e.Value);
			var resources = Resources.System;
			var libraries = head.GetReferencedAssemblies ().Where (a => a.Name.StartsWith ("Ralbebex")).Select (a => Assembly.LoadFrom (Path.Combine (AppContext.BaseDirectory, a.Name + ".dll"))).Prepend (head);
			foreach (var kind in libraries.SelectMany (a => a.GetTypes ()).Where (t => t.DeclaringType?.Name == "Resource" && t.DeclaringType.IsPublic)) {
				foreach (var field in kind.GetFields (BindingFlags.Public | BindingFlags.Static).Where (f => f.FieldType == typeof (int))) {
					var id = (int) field.GetValue (null);
					if (kind.Name == "String" && texts.TryGetValue (field.Name, out var text))
						resources.Strings [id] = text;
					else if (kind.Name == "Id")
						resources.Ids [field.Name] = id;
					else if (kind.Name == "Layout")
						resources.Layouts [id] = Path.Combine (apk, "Resources", "layout", field.Name + ".xml");
				}
			}
			var label = (string) manifest.Element ("application")?.Attribute (android + "label");
			ActivityThread.Label = label != null && label.StartsWith ("@string/") && texts.TryGetValue (label.Substring (8), out var name) ? name : label;

			Device.Load (Path.Combine (dataDir, "device.xml"));
			Camera.Install ();
			Browser.Install ();
		}

		/// <summary>The app's process starts: its Application, then its launcher activity.</summary>
		static void Start (Assembly head)
		{
			var types = head.GetTypes ();
			var appType = types.Single (t => t.GetCustomAttribute<ApplicationAttribute> () != null);
			Launcher = types.Single (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
			ActivityThread.ActivityTypes.AddRange (types.Where (t => typeof (Activity).IsAssignableFrom (t)));
			var app = (Application) Activator.CreateInstance (appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
			Application.Context = app;
			app.OnCreate ();
			var intent = new Intent (Intent.ActionMain).AddCategory (Intent.CategoryLauncher).SetClass (app, Launcher);
			app.StartActivity (intent);
		}

		static void Crash (Exception e)
		{
			if (AndroidEnvironment.RaiseUnhandled (e))
				return;
			Console.WriteLine ("The app stopped: " + e);
			exitCode = 1;
			main.Stop ();
		}

		static void ReadCommands ()
		{
			Settle (TimeSpan.FromSeconds (60));
			Show ();
			string line;
			while ((line = Console.ReadLine ()) != null) {
				line = line.Trim ();
				if (line.Length == 0)
					continue;
				if (line == "quit")
					break;
				if (line.StartsWith ("wait ") && double.TryParse (line.Substring (5), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds)) {
					Thread.Sleep (TimeSpan.FromSeconds (seconds)); // the user waits (the app ignores a second tap on a list within 2 s)
					continue;
				}
				string result = null;
				// A user waits for the dialog they mean to answer (an answer from the server comes a moment later).
				for (var wait = DateTime.UtcNow.AddSeconds (10); ; Thread.Sleep (100)) {
					main.Send (_ => {
						try {
							result = Commands.Run (line);
						} catch (Exception e) {
							Crash (e);
						}
					}, null);
					if (result == null || !result.StartsWith ("no dialog button") || DateTime.UtcNow > wait)
						break;
				}
				if (result != null)
					Console.WriteLine (result);
				Settle (TimeSpan.FromSeconds (30));
				Show ();
				if (ActivityThread.Activities.Count == 0)
					break; // the app closed itself
			}
			main.Post (_ => {
				foreach (var activity in ActivityThread.Activities.Reverse ())
					activity.Finish ();
			}, null);
			main.WaitIdle (TimeSpan.FromSeconds (10));
			main.Stop ();
		}

		/// <summary>Waits as a user would: until the app is idle and shows no busy overlay, or a dialog over it asks (at most the timeout).</summary>
		static void Settle (TimeSpan timeout)
		{
			var end = DateTime.UtcNow + timeout;
			do {
				main.WaitIdle (end - DateTime.UtcNow);
			} while (Screen.UserDialogs.Any (d => d.Kind == "Loading" && d.Buttons.Count == 0) && !Screen.AlertDialogs.Any () && DateTime.UtcNow < end && Sleep ());
		}

		static bool Sleep ()
		{
			Thread.Sleep (100);
			return true;
		}

		static void Show ()
		{
			string screen = null;
			main.Send (_ => screen = Screen.Render (), null);
			Console.WriteLine (screen);
			Console.Out.Flush ();
		}
	}

	/// <summary>The device the app runs on, from device.xml in the data folder when there is one (else a scanner handheld).</summary>
	static class Device
	{
		public static void Load (string path)
		{
			var device = File.Exists (path) ? XDocument.Load (path).Root : new XElement ("device");
			string Get (string name, string fallback) => (string) device.Element (name) ?? fallback;
			Build.Manufacturer = Get ("manufacturer", "Honeywell");
			Build.Model = Get ("model", "Handheld");
			Build.VERSION.SdkInt = (BuildVersionCodes) int.Parse (Get ("sdk", "29"));
			var metrics = Resources.System.DisplayMetrics;
			metrics.WidthPixels = int.Parse (Get ("width", "720"));
			metrics.HeightPixels = int.Parse (Get ("height", "1280"));
			metrics.Density = metrics.ScaledDensity = float.Parse (Get ("density", "2"), System.Globalization.CultureInfo.InvariantCulture);
			Resources.System.Configuration.Locale = new Java.Util.Locale (Get ("language", "en"), Get ("country", "US"));
			// As on the phone, the app's .NET culture is the device's locale (numbers, dates, currency).
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture =
				System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo (Get ("language", "en") + (Get ("country", "US") is { Length: > 0 } country ? "-" + country : ""));
			if (Get ("night", "no") == "yes")
				Resources.System.Configuration.UiMode = UiMode.TypeNormal | UiMode.NightYes;
			Context.BatteryLevel = int.Parse (Get ("battery", "100"));
			if (Plugin.Connectivity.CrossConnectivity.Current is Plugin.Connectivity.ConnectivityImplementation network)
				network.DeviceLinkType = Get ("network", "wifi") == "cellular" ? Plugin.Connectivity.Abstractions.ConnectionType.Cellular : Plugin.Connectivity.Abstractions.ConnectionType.WiFi;
			if (Get ("nfc", "off") == "on")
				Android.Nfc.NfcAdapter.Install ();
			foreach (var paired in device.Elements ("bluetooth"))
				Android.Bluetooth.BluetoothAdapter.Pair ((string) paired.Attribute ("name"));
			Apps.Install (device);
		}
	}
}
