// Stand-in for the Android runtime (Mono.Android): android.app notifications, pending intents and the activity manager (memory from the .NET runtime); the notifications posted stay listed in NotificationManager.Active.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Media;

namespace Android.App
{
	public class Notification : Java.Lang.Object
	{
		public const string CategoryRecommendation = "recommendation";

		public string Title { get; internal set; }
		public string Text { get; internal set; }
		public string ChannelId { get; internal set; }
		public PendingIntent ContentIntent { get; internal set; }

		public class Builder : Java.Lang.Object
		{
			readonly Notification notification = new Notification ();

			public Builder (Context context)
			{
			}

			public Builder SetContentTitle (string title) { notification.Title = title; return this; }
			public Builder SetContentText (string text) { notification.Text = text; return this; }
			public Builder SetContentIntent (PendingIntent intent) { notification.ContentIntent = intent; return this; }
			public Builder SetChannelId (string channelId) { notification.ChannelId = channelId; return this; }
			public Builder SetAutoCancel (bool autoCancel) => this;
			public Builder SetSmallIcon (int icon) => this;
			public Builder SetDefaults (NotificationDefaults defaults) => this;
			public Builder SetOngoing (bool ongoing) => this;
			public Builder SetCategory (string category) => this;
			public Builder SetVisibility (NotificationVisibility visibility) => this;
			public Notification Build () => notification;
		}
	}

	public class NotificationChannel : Java.Lang.Object
	{
		public NotificationChannel (string id, string name, NotificationImportance importance)
		{
			Id = id;
			Importance = importance;
		}

		public string Id { get; }
		public NotificationImportance Importance { get; }
		public NotificationVisibility LockscreenVisibility { get; set; }

		public void SetSound (Android.Net.Uri sound, AudioAttributes audioAttributes)
		{
		}

		public void SetShowBadge (bool showBadge)
		{
		}
	}

	public class NotificationManager : Java.Lang.Object
	{
		readonly Dictionary<int, Notification> active = new Dictionary<int, Notification> ();
		readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel> ();

		/// <summary>The notifications on show, by id.</summary>
		public IReadOnlyDictionary<int, Notification> Active {
			get { lock (active) return active.ToDictionary (p => p.Key, p => p.Value); }
		}

		public void Notify (int id, Notification notification)
		{
			lock (active)
				active [id] = notification;
		}

		public void Cancel (int id)
		{
			lock (active)
				active.Remove (id);
		}

		public NotificationChannel GetNotificationChannel (string id)
		{
			lock (channels)
				return channels.TryGetValue (id, out var channel) ? channel : null;
		}

		public void CreateNotificationChannel (NotificationChannel channel)
		{
			lock (channels)
				channels [channel.Id] = channel;
		}
	}

	public enum NotificationImportance
	{
		None = 0,
		Min = 1,
		Low = 2,
		Default = 3,
		High = 4,
		Max = 5,
	}

	[Flags]
	public enum NotificationDefaults
	{
		Sound = 1,
		Vibrate = 2,
		Lights = 4,
		All = -1,
	}

	public enum NotificationVisibility
	{
		Secret = -1,
		Private = 0,
		Public = 1,
	}

	[Flags]
	public enum PendingIntentFlags
	{
		OneShot = 0x40000000,
		NoCreate = 0x20000000,
		CancelCurrent = 0x10000000,
		UpdateCurrent = 0x8000000,
		Immutable = 0x4000000,
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		PendingIntent (Context context, Intent intent)
		{
			Context = context;
			Intent = intent;
		}

		public Context Context { get; }
		public Intent Intent { get; }

		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (context, intent);

		/// <summary>The user taps the notification: the activity starts.</summary>
		public void Send () => Context.StartActivity (Intent);
	}

	public enum Importance
	{
		Foreground = 100,
		ForegroundService = 125,
		Visible = 200,
		Service = 300,
		Cached = 400,
		Gone = 1000,
	}

	public class ActivityManager : Java.Lang.Object
	{
		/// <summary>This app is the only process seen, in the foreground unless its task is in the background.</summary>
		public IList<RunningAppProcessInfo> RunningAppProcesses {
			get {
				var info = new RunningAppProcessInfo ();
				GetMyMemoryState (info);
				return new List<RunningAppProcessInfo> { info };
			}
		}

		public static void GetMyMemoryState (RunningAppProcessInfo outState)
		{
			outState.ProcessName = ActivityThread.PackageName;
			outState.Importance = ActivityThread.Current == null || ActivityThread.InBackground ? Importance.Cached : Importance.Foreground;
		}

		/// <summary>The memory the process may still take (the runtime's view of the machine's memory).</summary>
		public void GetMemoryInfo (MemoryInfo outInfo)
		{
			var info = GC.GetGCMemoryInfo ();
			outInfo.TotalMem = info.TotalAvailableMemoryBytes;
			outInfo.AvailMem = info.TotalAvailableMemoryBytes - info.MemoryLoadBytes;
		}

		public class MemoryInfo : Java.Lang.Object
		{
			public long AvailMem { get; set; }
			public long TotalMem { get; set; }
		}

		public class RunningAppProcessInfo : Java.Lang.Object
		{
			public string ProcessName { get; set; }
			public Importance Importance { get; set; }
		}
	}
}
