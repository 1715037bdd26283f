// Stand-in for the device's web browser: it takes the web addresses the app opens, follows the site's redirects and hands a redirect to another scheme (an app's deep link) back to the system as a view intent.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace AndroidHost
{
	static class Browser
	{
		static readonly HttpClient client = new HttpClient (new HttpClientHandler { AllowAutoRedirect = false });

		public static void Install () => ActivityThread.OtherApps.Add (Open);

		static bool Open (Intent intent)
		{
			if (intent.Action != Intent.ActionView || !(intent.Data.Scheme is "http" or "https"))
				return false;
			Task.Run (() => Browse (new Uri (intent.Data.ToString ())));
			return true;
		}

		static async Task Browse (Uri url)
		{
			try {
				while (url.Scheme is "http" or "https") {
					using var response = await client.GetAsync (url);
					Console.WriteLine ($"(browser) {url}: {(int) response.StatusCode}");
					if (response.Headers.Location == null)
						return; // a page, which the user reads
					url = new Uri (url, response.Headers.Location);
				}
				ActivityThread.StartActivity (Application.Context, new Intent (Intent.ActionView, global::Android.Net.Uri.Parse (url.ToString ())));
			} catch (Exception e) {
				Console.WriteLine ($"(browser) {url}: {e.Message}");
			}
		}
	}
}
