// Stand-in for Xamarin.Forms.Platform.Android: FormsApplicationActivity runs the Forms Application with the activity's lifecycle; page alerts and action sheets become AlertDialogs.
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : Activity
	{
		Xamarin.Forms.Application application;
		bool started;

		protected void LoadApplication (Xamarin.Forms.Application application)
		{
			this.application = application ?? throw new ArgumentNullException (nameof (application));
			Xamarin.Forms.Application.SetCurrentApplication (application);
			MessagingCenter.Subscribe<Page, AlertArguments> (this, Page.AlertSignalName, (sender, arguments) => ShowAlert (arguments));
			MessagingCenter.Subscribe<Page, ActionSheetArguments> (this, Page.ActionSheetSignalName, (sender, arguments) => ShowActionSheet (arguments));
		}

		void ShowAlert (AlertArguments arguments)
		{
			var builder = new AlertDialog.Builder (this).SetTitle (arguments.Title).SetMessage (arguments.Message);
			if (arguments.Accept != null)
				builder.SetPositiveButton (arguments.Accept, (s, e) => arguments.SetResult (true));
			builder.SetNegativeButton (arguments.Cancel, (s, e) => arguments.SetResult (false));
			builder.Show ();
		}

		void ShowActionSheet (ActionSheetArguments arguments)
		{
			var builder = new AlertDialog.Builder (this).SetTitle (arguments.Title);
			var items = arguments.Buttons?.ToArray () ?? new string [0];
			builder.SetItems (items, (s, e) => arguments.SetResult (items [e.Which]));
			if (arguments.Cancel != null)
				builder.SetPositiveButton (arguments.Cancel, (s, e) => arguments.SetResult (arguments.Cancel));
			if (arguments.Destruction != null)
				builder.SetNegativeButton (arguments.Destruction, (s, e) => arguments.SetResult (arguments.Destruction));
			builder.Show ();
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			if (application != null && !started) {
				started = true;
				application.SendStart ();
			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			if (application != null && started)
				application.SendResume ();
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			application?.SendSleep ();
		}

		protected override void OnDestroy ()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments> (this, Page.AlertSignalName);
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments> (this, Page.ActionSheetSignalName);
			base.OnDestroy ();
		}

		/// <summary>The back key goes to the Forms pages first (modal, then navigation); the activity closes when they do not take it.</summary>
		public override void OnBackPressed ()
		{
			if (application?.MainPage?.SendBackButtonPressed () == true)
				return;
			base.OnBackPressed ();
		}
	}
}
