// Stand-in for the Android runtime (Mono.Android): the resource-id fix-up that generated Resource classes call; ids are final here, so there is nothing to update.
namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues ()
		{
		}
	}
}
