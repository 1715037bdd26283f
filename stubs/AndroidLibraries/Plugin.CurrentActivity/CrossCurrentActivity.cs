// Stand-in for Plugin.CurrentActivity: the activity in front, as the app tells it.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
	public interface ICurrentActivity
	{
		Activity Activity { get; set; }
		void Init (Activity activity, Bundle bundle);
	}

	public class CrossCurrentActivity : ICurrentActivity
	{
		public static ICurrentActivity Current { get; } = new CrossCurrentActivity ();

		public Activity Activity { get; set; }

		public void Init (Activity activity, Bundle bundle) => Activity = activity;
	}
}
