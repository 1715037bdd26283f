// Stand-in for Xamarin.Forms.Platform.Android: FormsApplicationActivity runs the Forms Application with the activity's lifecycle, as the platform puts each element on screen (enabled, the page in front appearing, a web view's HTML or URL loaded, its scripts run by no engine); page alerts and action sheets become AlertDialogs.
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : Activity
	{
		Xamarin.Forms.Application application;
		bool started, stopped;
		Page visiblePage;

		protected void LoadApplication (Xamarin.Forms.Application application)
		{
			this.application = application ?? throw new ArgumentNullException (nameof (application));
			Xamarin.Forms.Application.SetCurrentApplication (application);
			MessagingCenter.Subscribe<Page, AlertArguments> (this, Page.AlertSignalName, (sender, arguments) => ShowAlert (arguments));
			MessagingCenter.Subscribe<Page, ActionSheetArguments> (this, Page.ActionSheetSignalName, (sender, arguments) => ShowActionSheet (arguments));
			application.DescendantAdded += (s, e) => Show (e.Element);
			application.ModalPushing += (s, e) => Show (e.Modal);
			application.ModalPushed += (s, e) => UpdateVisiblePage ();
			application.ModalPopped += (s, e) => UpdateVisiblePage ();
			application.PropertyChanged += (s, e) => {
				if (e.PropertyName == nameof (Xamarin.Forms.Application.MainPage)) {
					Show (application.MainPage);
					UpdateVisiblePage ();
				}
			};
			Show (application.MainPage);
		}

		/// <summary>The element and all within it are on screen: each takes part in layout and its pending platform calls (alerts) run.</summary>
		void Show (Element element)
		{
			if (element == null)
				return;
			if (element is VisualElement visual)
				visual.IsPlatformEnabled = true;
			if (element is NavigationPage navigation) {
				navigation.Pushed += (s, e) => UpdateVisiblePage ();
				navigation.Popped += (s, e) => UpdateVisiblePage ();
				navigation.PoppedToRoot += (s, e) => UpdateVisiblePage ();
			}
			if (element is MultiPage<Page> tabs)
				tabs.CurrentPageChanged += (s, e) => UpdateVisiblePage ();
			if (element is WebView web) {
				web.PropertyChanged -= SourceChanged; // an element is shown again with its parent
				web.PropertyChanged += SourceChanged;
				((IWebViewController) web).EvaluateJavaScriptRequested -= Evaluate;
				((IWebViewController) web).EvaluateJavaScriptRequested += Evaluate;
				if (web.Source is UrlWebViewSource url && !Pages.TryGetValue (web, out _))
					Load (web, url.Url);
				if (web.Source is HtmlWebViewSource && !Loaded.TryGetValue (web, out _))
					SourceChanged (web, new System.ComponentModel.PropertyChangedEventArgs (nameof (WebView.Source))); // its HTML, set before it showed, loads now
			}
			foreach (var child in ((IElementController) element).LogicalChildren)
				Show (child);
		}

		/// <summary>A web view's URL loads (below); its HTML has loaded (no script engine runs it): the view hears Navigated, and an app web view that
		/// takes the page's HTML back (its FinalHtml action) gets it as it was loaded.</summary>
		static void SourceChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName != nameof (WebView.Source) || !(sender is WebView web))
				return;
			if (web.Source is UrlWebViewSource url)
				Load (web, url.Url);
			if (!(web.Source is HtmlWebViewSource html))
				return;
			Loaded.AddOrUpdate (web, html);
			(web.GetType ().GetProperty ("FinalHtml")?.GetValue (web) as Action<string>)?.Invoke (html.Html);
			((IWebViewController) web).SendNavigated (new WebNavigatedEventArgs (WebNavigationEvent.NewPage, html, html.BaseUrl, WebNavigationResult.Success));
		}

		/// <summary>The HTML of the page each web view has loaded from a URL.</summary>
		public static readonly ConditionalWeakTable<WebView, string> Pages = new ConditionalWeakTable<WebView, string> ();

		/// <summary>The HTML source each web view has loaded.</summary>
		static readonly ConditionalWeakTable<WebView, HtmlWebViewSource> Loaded = new ConditionalWeakTable<WebView, HtmlWebViewSource> ();

		/// <summary>No script engine runs the page: a script the app evaluates on it gives no result (with HOST_TRACE set it is written to standard error).</summary>
		static Task<string> Evaluate (string script)
		{
			if (Environment.GetEnvironmentVariable ("HOST_TRACE") != null)
				Console.Error.WriteLine ("SCRIPT: " + script);
			return Task.FromResult<string> (null);
		}

		/// <summary>The web view goes to the address, as a tap on a link does: the app hears Navigating first and may cancel it.</summary>
		public static void Navigate (WebView web, string url)
		{
			var navigating = new WebNavigatingEventArgs (WebNavigationEvent.NewPage, web.Source, url);
			((IWebViewController) web).SendNavigating (navigating);
			if (!navigating.Cancel)
				Load (web, url);
		}

		/// <summary>Loads the page over HTTP (no script runs it) and sends Navigated.</summary>
		static async void Load (WebView web, string url)
		{
			Pages.AddOrUpdate (web, ""); // blank while it loads
			var result = WebNavigationResult.Success;
			string html;
			try {
				using (var client = new HttpClient ())
					html = await client.GetStringAsync (url);
			} catch (Exception) {
				html = "";
				result = WebNavigationResult.Failure;
			}
			Pages.AddOrUpdate (web, html);
			((IWebViewController) web).SendNavigated (new WebNavigatedEventArgs (WebNavigationEvent.NewPage, web.Source, url, result));
		}

		/// <summary>The page in front: the top modal page, else the main page, down through navigation and tabs.</summary>
		public static Page FrontPage (Xamarin.Forms.Application application)
		{
			var main = application?.MainPage;
			var page = main?.Navigation.ModalStack.LastOrDefault () ?? main;
			while (true) {
				switch (page) {
				case NavigationPage navigation when navigation.CurrentPage != null:
					page = navigation.CurrentPage;
					continue;
				case MultiPage<Page> tabs when tabs.CurrentPage != null:
					page = tabs.CurrentPage;
					continue;
				case FlyoutPage flyout:
					page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
					continue;
				}
				return page;
			}
		}

		/// <summary>A page that comes to the front appears, the one it covers disappears.</summary>
		void UpdateVisiblePage ()
		{
			var front = started ? FrontPage (application) : null;
			if (front == visiblePage)
				return;
			var previous = visiblePage;
			visiblePage = front;
			previous?.SendDisappearing ();
			front?.SendAppearing ();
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

		/// <summary>The first start starts the Forms application; a start after a stop resumes it.</summary>
		protected override void OnStart ()
		{
			base.OnStart ();
			if (application == null)
				return;
			if (!started) {
				started = true;
				application.SendStart ();
				UpdateVisiblePage ();
			} else if (stopped) {
				application.SendResume ();
			}
			stopped = false;
		}

		/// <summary>The activity out of sight: the Forms application sleeps.</summary>
		protected override void OnStop ()
		{
			base.OnStop ();
			if (application == null || !started)
				return;
			stopped = true;
			application.SendSleep ();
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
