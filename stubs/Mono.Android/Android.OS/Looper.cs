// Stand-in for the Android runtime (Mono.Android): android.os.Looper, the main thread's message loop (ActivityThread.Post).
namespace Android.OS
{
	public sealed class Looper : Java.Lang.Object
	{
		Looper ()
		{
		}

		public static Looper MainLooper { get; } = new Looper ();
	}
}
