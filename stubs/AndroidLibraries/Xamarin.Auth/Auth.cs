// Stand-in for Xamarin.Auth: the web-redirect authenticator and its login presenter; the sign-in page opens in the device's browser (a view intent), and the browser's redirect comes back to the app's own URL-scheme activity.
using System;
using global::Android.App;
using global::Android.Content;
using global::Android.OS;

namespace Xamarin.Auth
{
	public abstract class Authenticator
	{
		public bool ClearCookiesBeforeLogin { get; set; }

		/// <summary>The page the user signs in on.</summary>
		public abstract Uri GetInitialUrl ();
	}

	public class WebRedirectAuthenticator : Authenticator
	{
		protected bool is_using_native_ui;
		readonly Uri initialUrl;

		public WebRedirectAuthenticator (Uri initialUrl, Uri redirectUrl)
		{
			this.initialUrl = initialUrl;
			RedirectUrl = redirectUrl;
		}

		public Uri RedirectUrl { get; }

		public override Uri GetInitialUrl () => initialUrl;
	}

	public static class CustomTabsConfiguration
	{
		public static string CustomTabsClosingMessage { get; set; }
	}
}

namespace Xamarin.Auth.Presenters
{
	public class OAuthLoginPresenter
	{
		public void Login (Authenticator authenticator)
		{
			var context = Xamarin.Auth.Presenters.XamarinAndroid.AuthenticationConfiguration.Activity ?? Application.Context;
			var intent = new Intent (Intent.ActionView, global::Android.Net.Uri.Parse (authenticator.GetInitialUrl ().ToString ()));
			intent.AddFlags (ActivityFlags.NewTask);
			context.StartActivity (intent);
		}
	}
}

namespace Xamarin.Auth.Presenters.XamarinAndroid
{
	public static class AuthenticationConfiguration
	{
		internal static Activity Activity { get; private set; }

		public static void Init (Activity activity, Bundle bundle) => Activity = activity;
	}
}
