// Stand-in for the Android runtime (Mono.Android): android.provider.Settings' actions (no settings app is installed here).
namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
		public const string ActionNfcSettings = "android.settings.NFC_SETTINGS";
		public const string ActionDateSettings = "android.settings.DATE_SETTINGS";
		public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
	}
}
