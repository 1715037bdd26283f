// Stand-in for the Android runtime (Mono.Android): android.content.pm; besides this app, the device has the other apps the host installs (InstalledApp).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Content.PM
{
	public class PackageManager : Java.Lang.Object
	{
		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags)
		{
			if (packageName != ActivityThread.PackageName && InstalledApp.Named (packageName) == null)
				throw new NameNotFoundException (packageName);
			return new PackageInfo { PackageName = packageName, VersionName = packageName == ActivityThread.PackageName ? ActivityThread.VersionName : "1.0" };
		}

		public Intent GetLaunchIntentForPackage (string packageName) =>
			InstalledApp.Named (packageName)?.Activities.Contains (Intent.ActionMain) == true ? new Intent (Intent.ActionMain).AddCategory (Intent.CategoryLauncher).SetPackage (packageName) : null;

		/// <summary>The machine has none of the phone's hardware features (telephony, NFC, camera).</summary>
		public bool HasSystemFeature (string featureName) => false;

		public string GetApplicationLabel (ApplicationInfo info) => info.Label;

		public IList<ResolveInfo> QueryBroadcastReceivers (Intent intent, PackageInfoFlags flags) =>
			InstalledApp.For (intent, a => a.Receivers).Select (a => new ResolveInfo { ActivityInfo = a.Component ("Receiver") }).ToList ();

		public IList<ResolveInfo> QueryIntentActivities (Intent intent, PackageInfoFlags flags) =>
			InstalledApp.For (intent, a => a.Activities).Select (a => new ResolveInfo { ActivityInfo = a.Component ("Main") }).ToList ();

		public Permission CheckPermission (string permName, string packageName) =>
			packageName == ActivityThread.PackageName || InstalledApp.Named (packageName)?.Permissions.Contains (permName) == true ? Permission.Granted : Permission.Denied;

		public class NameNotFoundException : Java.Lang.Exception
		{
			public NameNotFoundException (string name) : base (name)
			{
			}
		}
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
	}

	public class ApplicationInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string Label { get; set; }
	}

	public class ResolveInfo : Java.Lang.Object
	{
		public ActivityInfo ActivityInfo { get; set; }
	}

	public class ActivityInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string Name { get; set; }
		public string ProcessName { get; set; }
	}

	[Flags]
	public enum PackageInfoFlags
	{
		Activities = 1,
		MatchDefaultOnly = 0x10000,
		MatchAll = 0x20000,
	}

	public enum Permission
	{
		Denied = -1,
		Granted = 0,
	}

	[Flags]
	public enum ConfigChanges
	{
		Mcc = 0x1,
		Mnc = 0x2,
		Locale = 0x4,
		Orientation = 0x80,
		ScreenLayout = 0x100,
		UiMode = 0x200,
		ScreenSize = 0x400,
		LayoutDirection = 0x2000,
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}
}
