// Stand-in for the Android runtime (Mono.Android): android.app.Activity and Service; the lifecycle calls come from ActivityThread, driven by the host.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public class Activity : ContextWrapper
	{
		public Activity ()
		{
		}

		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Intent Intent { get; set; }
		public Application Application => Application.Context as Application;
		public Window Window { get; } = new Window ();
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; private set; }
		public ConfigChanges ChangingConfigurations => 0;
		public View CurrentFocus => null;
		public string Title { get => Window.Title; set => Window.Title = value; }

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnNewIntent (Intent intent) { }
		protected virtual void OnSaveInstanceState (Bundle outState) { }
		protected virtual void OnRestoreInstanceState (Bundle savedInstanceState) { }

		public virtual void OnBackPressed () => Finish ();
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual void OnRequestPermissionsResult (int requestCode, string [] permissions, Permission [] grantResults) { }
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }

		public virtual void Finish ()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			ActivityThread.Finish (this);
		}

		public virtual void FinishAndRemoveTask () => Finish ();

		/// <summary>The task goes to the background: the activity pauses and stops, as on a phone.</summary>
		public bool MoveTaskToBack (bool nonRoot)
		{
			ActivityThread.MoveTaskToBack ();
			return true;
		}

		public void RunOnUiThread (Action action) => ActivityThread.Post (action);

		// The lifecycle as the process drives it.
		public void PerformCreate (Bundle savedInstanceState) => OnCreate (savedInstanceState);
		public void PerformStart () => OnStart ();
		public void PerformResume () => OnResume ();
		public void PerformPause () => OnPause ();
		public void PerformStop () => OnStop ();
		public void PerformNewIntent (Intent intent) => OnNewIntent (intent);
		public void PerformSaveInstanceState (Bundle outState) => OnSaveInstanceState (outState);
		public void PerformRestoreInstanceState (Bundle state) => OnRestoreInstanceState (state);

		public void PerformDestroy ()
		{
			OnDestroy ();
			IsDestroyed = true;
		}
	}

	public abstract class Service : ContextWrapper
	{
		protected Service ()
		{
		}

		protected Service (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Application Application => Application.Context as Application;

		/// <summary>The id of the notification the service shows while in the foreground (0 when it is not).</summary>
		int foregroundId;

		public abstract IBinder OnBind (Intent intent);

		public virtual void OnCreate () { }
		public virtual void OnDestroy () { }
		public virtual bool OnUnbind (Intent intent) => false;

		public virtual StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

		static NotificationManager Notifications => (NotificationManager) ActivityThread.GetSystemService (Context.NotificationService);

		/// <summary>As on the phone, the service's notification is on show while it runs in the foreground.</summary>
		public void StartForeground (int id, Notification notification) => Notifications.Notify (foregroundId = id, notification);

		public void StopForeground (bool removeNotification)
		{
			if (removeNotification && foregroundId != 0)
				Notifications.Cancel (foregroundId);
		}

		public void StopSelf () => ActivityThread.StopService (this);
	}

	public enum StartCommandResult
	{
		StickyCompatibility = 0,
		Sticky = 1,
		NotSticky = 2,
		RedeliverIntent = 3,
	}

	[Flags]
	public enum StartCommandFlags
	{
		Redelivery = 1,
		Retry = 2,
	}
}
