// Stand-in for the Android runtime (Mono.Android): the runtime's unhandled-exception hook and generated-enum marker.
using System;

namespace Android.Runtime
{
	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs (Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; }
		public bool Handled { get; set; }
	}

	public static class AndroidEnvironment
	{
		/// <summary>Raised for an exception that reaches the main loop; the host raises it.</summary>
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		public static bool RaiseUnhandled (Exception exception)
		{
			var args = new RaiseThrowableEventArgs (exception);
			UnhandledExceptionRaiser?.Invoke (null, args);
			return args.Handled;
		}
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}
}
