// Stand-in for Plugin.Permissions (Android): the activity hands it the answers to its permission requests.
namespace Plugin.Permissions
{
	public class PermissionsImplementation
	{
		public static PermissionsImplementation Current { get; } = new PermissionsImplementation ();

		public void OnRequestPermissionsResult (int requestCode, string [] permissions, Android.Content.PM.Permission [] grantResults)
		{
		}
	}
}
