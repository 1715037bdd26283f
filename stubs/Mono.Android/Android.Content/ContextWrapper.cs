// Stand-in for the Android runtime (Mono.Android): the members of android.content.Context that the app calls, served by the process (ActivityThread).
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
	public abstract partial class Context
	{
		public const string NotificationService = "notification";
		public const string InputMethodService = "input_method";
		public const string ActivityService = "activity";
		public const string LocationService = "location";
		public const string PowerService = "power";
		public const string TelephonyService = "phone";
		public const string BatteryService = "batterymanager";
		public const string ConnectivityService = "connectivity";
		public const string AudioService = "audio";

		public virtual Context ApplicationContext => Application.Context ?? this;
		public virtual string PackageName => ActivityThread.PackageName;
		public virtual PackageManager PackageManager => ActivityThread.PackageManager;
		public virtual ApplicationInfo ApplicationInfo => new ApplicationInfo { PackageName = PackageName, Label = ActivityThread.Label };
		public virtual AssetManager Assets => ActivityThread.Assets;
		public virtual Resources Resources => Resources.System;
		public virtual Java.IO.File FilesDir => ActivityThread.Directory ("files");
		public virtual Java.IO.File CacheDir => ActivityThread.Directory ("cache");

		public virtual Java.IO.File GetExternalFilesDir (string type) => ActivityThread.Directory (type == null ? "external" : System.IO.Path.Combine ("external", type));

		public virtual Java.Lang.Object GetSystemService (string name) => ActivityThread.GetSystemService (name);

		public virtual void StartActivity (Intent intent) => ActivityThread.StartActivity (this, intent);

		public void StartActivity (Type type) => StartActivity (new Intent (this, type));

		public virtual ComponentName StartService (Intent service) => ActivityThread.StartService (service);

		public virtual bool StopService (Intent service) => ActivityThread.StopService (service);

		public virtual bool BindService (Intent service, IServiceConnection conn, Bind flags) => ActivityThread.BindService (service, conn, flags);

		public virtual void UnbindService (IServiceConnection conn) => ActivityThread.UnbindService (conn);

		/// <summary>The broadcast reaches the receivers of the installed apps that take it and hold the permission (the app itself registers none).</summary>
		public virtual void SendBroadcast (Intent intent, string receiverPermission) => ActivityThread.Broadcast (intent, receiverPermission);

		public virtual void SendBroadcast (Intent intent) => ActivityThread.Broadcast (intent, null);

		public virtual void GrantUriPermission (string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags)
		{
		}

		public string GetString (int resId) => Resources.GetString (resId);
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper ()
		{
		}

		protected ContextWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
