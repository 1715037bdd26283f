// Stand-in for the Android runtime (Mono.Android): java.nio.ByteBuffer peer.
using System;
using Android.Runtime;

namespace Java.Nio
{
	public abstract class ByteBuffer : Java.Lang.Object
	{
		protected ByteBuffer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
