namespace GARVEVEX.Foundation.Scanning.Droid.Constants
{
	/// <summary>
	/// How the scanner is picked: Normal uses the device's own scanner when it has one, else the
	/// camera.
	/// </summary>
	public enum DroidScannerType
	{
		Normal
	}
}
