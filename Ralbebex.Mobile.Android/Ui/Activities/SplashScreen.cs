/*
 * Launcher entry point: copies the incoming intent, extras included, and redirects it to MainForm.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Ralbebex.Mobile.Android.Ui.Activities
{
	/// <summary>
	/// NoHistory keeps this screen off the back stack once MainForm starts.
	/// </summary>
	[Activity(MainLauncher = true, Theme = "@style/Theme.Splash", NoHistory = true)]
	public class SplashScreen : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Copy intent
			var intent = new Intent(Intent);

			// Copy extras
			if (Intent.Extras != null)
				intent.PutExtras(Intent.Extras);

			// Assign target activity
			intent.SetClass(this, typeof(MainForm));

			// Send intent
			StartActivity(intent);
		}
	}
}
