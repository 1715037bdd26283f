// Stand-in for the Android runtime (Mono.Android): broadcast receivers registered by the app; the battery's sticky broadcast comes from the host's settings (BatteryLevel, BatteryCharging).
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace Android.Content
{
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive (Context context, Intent intent);
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter (string action)
		{
			Action = action;
		}

		public string Action { get; }
	}

	public abstract partial class Context
	{
		static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(BroadcastReceiver, IntentFilter)> ();

		/// <summary>The device's battery, in percent, and whether it is plugged in (set by the host).</summary>
		public static int BatteryLevel { get; set; } = 100;
		public static bool BatteryCharging { get; set; } = true;

		public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (receivers)
				receivers.Add ((receiver, filter));
			if (filter.Action != Intent.ActionBatteryChanged)
				return null;
			var sticky = new Intent (Intent.ActionBatteryChanged).PutExtra ("level", BatteryLevel).PutExtra ("scale", 100).PutExtra ("plugged", BatteryCharging ? 1 : 0);
			if (receiver != null)
				ActivityThread.Post (() => receiver.OnReceive (this, sticky));
			return sticky;
		}

		public virtual void UnregisterReceiver (BroadcastReceiver receiver)
		{
			lock (receivers)
				receivers.RemoveAll (r => r.Receiver == receiver);
		}
	}
}
