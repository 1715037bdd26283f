// Stand-in for the Android runtime (Mono.Android): android.content.Context.
using System;
using Android.Runtime;

namespace Android.Content
{
	public abstract partial class Context : Java.Lang.Object
	{
		protected Context ()
		{
		}

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
