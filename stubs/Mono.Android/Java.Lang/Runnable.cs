// Stand-in for the Android runtime (Mono.Android): java.lang.Runnable over a managed action.
using System;

namespace Java.Lang
{
	public sealed class Runnable : Object, IRunnable
	{
		readonly Action action;

		public Runnable (Action action)
		{
			this.action = action;
		}

		public void Run () => action ();
	}
}
