// Stand-in for the Android runtime (Mono.Android): java.util collection peers; with no Java VM they hold nothing.
using System;
using Android.Runtime;
using Java.Lang;

namespace Java.Util
{
	public abstract class EnumSet : Java.Lang.Object
	{
		protected EnumSet (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static EnumSet NoneOf (Class elementType) => null;
		public static EnumSet Of (Java.Lang.Object e) => null;
		public static EnumSet Of (Java.Lang.Object e1, Java.Lang.Object e2) => null;
		public static EnumSet Of (Java.Lang.Object e1, Java.Lang.Object e2, Java.Lang.Object e3) => null;
		public static EnumSet Of (Java.Lang.Object e1, Java.Lang.Object e2, Java.Lang.Object e3, Java.Lang.Object e4) => null;
		public static EnumSet Of (Java.Lang.Object e1, Java.Lang.Object e2, Java.Lang.Object e3, Java.Lang.Object e4, Java.Lang.Object e5) => null;

		public virtual bool Add (Java.Lang.Object e) => false;
		public virtual bool Contains (Java.Lang.Object o) => false;
	}

	public class HashSet : Java.Lang.Object
	{
		public HashSet (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
