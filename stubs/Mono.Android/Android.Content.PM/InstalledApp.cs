// Stand-in for the Android runtime (Mono.Android): the other apps installed on the device (the host installs them), as the package manager and this app's intents find them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content.PM
{
	/// <summary>Another app of the device: the intent actions its activities and broadcast receivers take and the permissions it holds; an activity start or broadcast that reaches it goes to Receive, and a client binding its service gets the binder Bind gives.</summary>
	public class InstalledApp
	{
		public static List<InstalledApp> All { get; } = new List<InstalledApp> ();

		public string PackageName { get; set; }
		public ISet<string> Activities { get; } = new HashSet<string> ();
		public ISet<string> Receivers { get; } = new HashSet<string> ();
		public ISet<string> Permissions { get; } = new HashSet<string> ();
		public Action<Intent> Receive { get; set; }
		public Func<Intent, IBinder> Bind { get; set; }

		/// <summary>The app's component of that kind (its activity, its receiver), which runs in a process of the package's name.</summary>
		public ActivityInfo Component (string kind) => new ActivityInfo { PackageName = PackageName, Name = PackageName + "." + kind, ProcessName = PackageName };

		public static InstalledApp Named (string packageName)
		{
			lock (All)
				return All.FirstOrDefault (a => a.PackageName == packageName);
		}

		/// <summary>The apps an intent reaches: the one it names (by package or component), else those that take its action.</summary>
		public static List<InstalledApp> For (Intent intent, Func<InstalledApp, ISet<string>> takes)
		{
			var named = intent.Package ?? intent.Component?.PackageName;
			lock (All)
				return All.Where (a => named != null ? a.PackageName == named : takes (a).Contains (intent.Action ?? "")).ToList ();
		}
	}
}
