// Stand-in for the Android runtime (Mono.Android): java.lang.CharSequence, Math and IllegalStateException.
using Android.Runtime;

namespace Java.Lang
{
	public interface ICharSequence : IJavaObject
	{
	}

	public static class Math
	{
		public static int Abs (int a) => System.Math.Abs (a);
		public static float Abs (float a) => System.Math.Abs (a);
		public static int Max (int a, int b) => System.Math.Max (a, b);
		public static int Min (int a, int b) => System.Math.Min (a, b);
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException (string message) : base (message)
		{
		}
	}

	public class RuntimeException : Exception
	{
		public RuntimeException (string message) : base (message)
		{
		}
	}
}
