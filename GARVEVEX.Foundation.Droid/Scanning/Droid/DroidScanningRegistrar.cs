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
	/// and Panasonic devices, else the camera scanner, which reads once it is licensed, and a paired
	/// Bluetooth scanner.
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
		/// (once) and activated with the licence key, when one is given. The container builds the
		/// service, so that its scan events reach the pages through the event broker.
		/// </summary>
		public static void RegisterServices(DroidScannerType scannerType, CameraScanningServiceType serviceType, string licenseKey)
		{
			var current = Resolver.Resolve<IScanningService>();
			if (current != null && !(current is EvsanixScanningService))
				return;

			if (current == null)
			{
				// The device scanner is made now: its SDK connects in the background, ready before
				// the first page asks for it.
				if (RegisterDeviceScanner())
				{
					Resolver.Resolve<IScanningService>();
					return;
				}
				Resolver.RegisterSingleton<IScanningService, EvsanixScanningService>();
				current = Resolver.Resolve<IScanningService>();
				Resolver.RegisterSingleton<IEvsanixScanningService>((EvsanixScanningService)current);
				// Without a built-in scanner, a paired Bluetooth scanner can be chosen as well.
				Resolver.RegisterSingleton<IBluetoothScanningService, BluetoothScanningService>();
			}

			if (serviceType == CameraScanningServiceType.Evsanix && !string.IsNullOrEmpty(licenseKey))
				current.Activate(licenseKey);
		}

		private static bool RegisterDeviceScanner()
		{
			var manufacturer = Build.Manufacturer?.Trim().ToLowerInvariant() ?? "";
			if (manufacturer.Contains("honeywell"))
				Resolver.RegisterSingleton<IScanningService, HoneywellScanningService>();
			else if (manufacturer.Contains("datalogic"))
				Resolver.RegisterSingleton<IScanningService, DatalogicScanningService>();
			else if (manufacturer.Contains("panasonic"))
				Resolver.RegisterSingleton<IScanningService, PanasonicScanningService>();
			else
				return false;
			return true;
		}
	}
}
