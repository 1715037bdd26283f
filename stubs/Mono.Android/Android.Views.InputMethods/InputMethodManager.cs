// Stand-in for the Android runtime (Mono.Android): android.view.inputmethod; the machine has no soft keyboard to show.
using System;
using Android.OS;
using Android.Views;

namespace Android.Views.InputMethods
{
	public sealed class InputMethodManager : Java.Lang.Object
	{
		public bool ShowSoftInput (View view, ShowFlags flags) => false;

		public void ToggleSoftInput (ShowFlags showFlags, HideSoftInputFlags hideFlags)
		{
		}

		public bool HideSoftInputFromWindow (IBinder windowToken, HideSoftInputFlags flags) => false;
	}

	[Flags]
	public enum ShowFlags
	{
		Implicit = 1,
		Forced = 2,
	}

	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	public enum ImeAction
	{
		Unspecified = 0,
		None = 1,
		Go = 2,
		Search = 3,
		Send = 4,
		Next = 5,
		Done = 6,
	}
}
