// Stand-in for the Android runtime (Mono.Android): android.os binder, handler and parcel peers.
using System;
using Android.Runtime;

namespace Android.OS
{
	public interface IBinder : IJavaObject
	{
	}

	public interface IInterface : IJavaObject
	{
		IBinder AsBinder ();
	}

	public class Binder : Java.Lang.Object, IBinder
	{
		public Binder ()
		{
		}

		protected Binder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public class Handler : Java.Lang.Object
	{
		protected Handler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public sealed class Parcel : Java.Lang.Object
	{
		internal Parcel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
