// Stand-in for the Android runtime (Mono.Android): android.text.style.ClickableSpan.
using Android.Views;

namespace Android.Text.Style
{
	public abstract class ClickableSpan : Java.Lang.Object
	{
		public abstract void OnClick (View widget);
	}
}
