// Stand-in for the camera barcode SDK binding (Evsanix.DataCapture.Core.Additions): the managed helpers its bindings call and no part holds.
using System;

namespace Evsanix.DataCapture.Core.Additions
{
	public static class ArgumentValidation
	{
		public static T RequireNotNull<T> (T value, string name, string caller = null)
		{
			if (value == null)
				throw new ArgumentNullException (name, caller == null ? null : $"{caller}: {name} must not be null.");
			return value;
		}

		public static string RequireNotNullOrWhiteSpace (string value, string name, string caller = null)
		{
			if (string.IsNullOrWhiteSpace (value))
				throw new ArgumentException (caller == null ? $"{name} must not be empty." : $"{caller}: {name} must not be empty.", name);
			return value;
		}

		public static T RequireCondition<T> (this T value, Func<T, bool> condition, string name, string message)
		{
			if (!condition (value))
				throw new ArgumentException (message, name);
			return value;
		}
	}

	public static class PluginInfo
	{
		public const string FrameworkName = "xamarin-android";
	}

	public sealed class Runnable : Java.Lang.Object, Java.Lang.IRunnable
	{
		readonly Action action;

		public Runnable (Action action)
		{
			this.action = action;
		}

		public void Run () => action ();
	}

	public sealed class BoolCallback : Java.Lang.Object, Evsanix.DataCapture.Core.Common.Async.ICallback
	{
		readonly Action<bool> action;

		public BoolCallback (Action<bool> action)
		{
			this.action = action;
		}
	}
}
