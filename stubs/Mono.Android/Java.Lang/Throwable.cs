// Stand-in for the Android runtime (Mono.Android): java.lang.Throwable and Exception as managed exceptions.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public class Throwable : System.Exception, IJavaObject
	{
		public Throwable ()
		{
		}

		public Throwable (string message) : base (message)
		{
		}

		public IntPtr Handle { get; }

		public void Dispose ()
		{
		}
	}

	public class Exception : Throwable
	{
		public Exception ()
		{
		}

		public Exception (string message) : base (message)
		{
		}
	}
}
