// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init hands Xamarin.Forms its platform services on the app's main thread (Application.SynchronizationContext).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using global::Android.Content;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static Context Context { get; private set; }
		public static bool IsInitialized { get; private set; }

		public static void Init (Context activity, global::Android.OS.Bundle bundle)
		{
			Context = activity;
			if (IsInitialized)
				return;
			IsInitialized = true;
			Device.PlatformServices = new AndroidPlatformServices ();
			Device.SetIdiom (TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider> ();
			DependencyService.Register<IDeserializer, Deserializer> ();
		}

		/// <summary>Application.Properties, kept in the app's files folder between runs.</summary>
		class Deserializer : IDeserializer
		{
			static string PropertyStore => Path.Combine (global::Android.App.Application.Context.FilesDir.Path, "PropertyStore.forms");

			public Task<IDictionary<string, object>> DeserializePropertiesAsync ()
			{
				if (!File.Exists (PropertyStore))
					return Task.FromResult<IDictionary<string, object>> (null);
				using (var stream = File.OpenRead (PropertyStore))
					return Task.FromResult ((IDictionary<string, object>) new DataContractSerializer (typeof (Dictionary<string, object>)).ReadObject (stream));
			}

			public Task SerializePropertiesAsync (IDictionary<string, object> properties)
			{
				using (var stream = File.Create (PropertyStore))
					new DataContractSerializer (typeof (Dictionary<string, object>)).WriteObject (stream, new Dictionary<string, object> (properties));
				return Task.CompletedTask;
			}
		}

		class AndroidSystemResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources () => new ResourceDictionary ();
		}

		class AndroidPlatformServices : IPlatformServices
		{
			static SynchronizationContext Main => global::Android.App.Application.SynchronizationContext;

			public bool IsInvokeRequired => Main != null && SynchronizationContext.Current != Main;
			public OSAppTheme RequestedTheme => (global::Android.Content.Res.Resources.System.Configuration.UiMode & global::Android.Content.Res.UiMode.NightMask) == global::Android.Content.Res.UiMode.NightYes ? OSAppTheme.Dark : OSAppTheme.Light;
			public string RuntimePlatform => Device.Android;

			public void BeginInvokeOnMainThread (Action action) => global::Android.App.ActivityThread.Post (action);

			public Ticker CreateTicker () => new TimerTicker ();
			public Assembly [] GetAssemblies () => AppDomain.CurrentDomain.GetAssemblies ();

			public string GetHash (string input) => GetMD5Hash (input);

			public string GetMD5Hash (string input)
			{
				var bytes = MD5.HashData (Encoding.UTF8.GetBytes (input));
				return Convert.ToHexString (bytes).ToLowerInvariant ();
			}

			/// <summary>The platform's named font sizes, in scaled pixels.</summary>
			public double GetNamedSize (NamedSize size, Type targetElementType, bool useOldSizes) => size switch {
				NamedSize.Micro => 10,
				NamedSize.Small => 14,
				NamedSize.Medium => 17,
				NamedSize.Large => 22,
				NamedSize.Title => 24,
				NamedSize.Subtitle => 16,
				NamedSize.Header => 96,
				NamedSize.Caption => 12,
				_ => 14,
			};

			public Color GetNamedColor (string name) => Color.Default;

			public async Task<Stream> GetStreamAsync (Uri uri, CancellationToken cancellationToken)
			{
				using (var client = new HttpClient ())
					return await client.GetStreamAsync (uri, cancellationToken);
			}

			public IIsolatedStorageFile GetUserStoreForApplication () => throw new NotSupportedException ();

			/// <summary>Opening a link starts the viewer activity for it (none is installed here).</summary>
			public void OpenUriAction (Uri uri) => Forms.Context?.StartActivity (new Intent (Intent.ActionView, global::Android.Net.Uri.Parse (uri.ToString ())));

			public void QuitApplication () => (Forms.Context as global::Android.App.Activity)?.Finish ();

			/// <summary>Nothing is measured on this machine: a view asks for one line of text.</summary>
			public SizeRequest GetNativeSize (VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest (new Size (double.IsInfinity (widthConstraint) ? 100 : widthConstraint, 20));

			public void StartTimer (TimeSpan interval, Func<bool> callback)
			{
				Timer timer = null;
				timer = new Timer (_ => BeginInvokeOnMainThread (() => {
					if (!callback ())
						timer.Dispose ();
				}), null, interval, interval);
			}

			class TimerTicker : Ticker
			{
				Timer timer;

				protected override void EnableTimer () => timer = new Timer (_ => global::Android.App.ActivityThread.Post (() => SendSignals ()), null, 16, 16);

				protected override void DisableTimer () => timer?.Dispose ();
			}
		}
	}

	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute (Type handler, Type target) : base (handler, target)
		{
		}
	}
}
