using Android.App;
using Android.OS;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Droid.Constants;
using GARVEVEX.Foundation.Scanning.Droid.Services;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Evsanix.Services;
using GARVEVEX.Foundation.Scanning.Interfaces;

namespace GARVEVEX.Foundation.Scanning.Droid
{
	/// <summary>
	/// Registers the scanner the device has: the maker's own scanner SDK on Honeywell, Datalogic
	/// and Panasonic devices, else the camera scanner, which reads once it is licensed.
	/// </summary>
	public static class DroidScanningRegistrar
	{
		public static Application Application { get; private set; }

		public static void Initialize(Application application)
		{
			Application = application;
		}

		public static void RegisterServices()
		{
			RegisterServices(DroidScannerType.Normal, CameraScanningServiceType.ZXing, null);
		}

		/// <summary>
		/// A device scanner, once registered, stays; otherwise the camera scanner is registered
		/// (once) and activated with the licence key, when one is given.
		/// </summary>
		public static void RegisterServices(DroidScannerType scannerType, CameraScanningServiceType serviceType, string licenseKey)
		{
			var current = Resolver.IsRegistered(typeof(IScanningService)) ? Resolver.Resolve<IScanningService>() : null;
			if (current != null && !(current is EvsanixScanningService))
				return;

			var deviceScanner = CreateDeviceScanner();
			if (deviceScanner != null)
			{
				Resolver.RegisterSingleton<IScanningService>(deviceScanner);
				return;
			}

			var camera = current as EvsanixScanningService ?? new EvsanixScanningService();
			if (serviceType == CameraScanningServiceType.Evsanix && !string.IsNullOrEmpty(licenseKey))
				camera.Activate(licenseKey);
			Resolver.RegisterSingleton<IScanningService>(camera);
			Resolver.RegisterSingleton<IEvsanixScanningService>(camera);
		}

		private static IScanningService CreateDeviceScanner()
		{
			var manufacturer = Build.Manufacturer?.Trim().ToLowerInvariant() ?? "";
			if (manufacturer.Contains("honeywell"))
				return new HoneywellScanningService();
			if (manufacturer.Contains("datalogic"))
				return new DatalogicScanningService();
			if (manufacturer.Contains("panasonic"))
				return new PanasonicScanningService();
			return null;
		}
	}
}
