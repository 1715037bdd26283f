// Stand-in for the Android runtime (Mono.Android): android.view.ViewPropertyAnimator; nothing is drawn, so an animation ends at once (its end action runs on the main thread).
using Android.App;

namespace Android.Views
{
	public partial class View
	{
		public float TranslationX { get; set; }
		public float Alpha { get; set; } = 1;

		public ViewPropertyAnimator Animate () => new ViewPropertyAnimator (this);
	}

	public sealed class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;
		float? translationX, alpha;
		Java.Lang.IRunnable endAction;

		internal ViewPropertyAnimator (View view)
		{
			this.view = view;
		}

		public ViewPropertyAnimator TranslationX (float value) { translationX = value; return this; }
		public ViewPropertyAnimator Alpha (float value) { alpha = value; return this; }
		public ViewPropertyAnimator SetDuration (long duration) => this;
		public ViewPropertyAnimator WithEndAction (Java.Lang.IRunnable runnable) { endAction = runnable; return this; }

		public void Start ()
		{
			if (translationX.HasValue)
				view.TranslationX = translationX.Value;
			if (alpha.HasValue)
				view.Alpha = alpha.Value;
			if (endAction != null)
				ActivityThread.Post (endAction.Run);
		}
	}
}
