/*
 * Bridges Java torch-state callbacks into a .NET event: construction creates a matching Java-side
 * object, and each OnTorchStateChanged call is forwarded to Handler with the stored sender.
 */
using System;
using Android.Runtime;

using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	[global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/source/TorchListenerImplementor")]
	internal sealed class ITorchListenerImplementor : Java.Lang.Object, ITorchListener
	{
		object sender;

		public EventHandler<TorchEventArgs> Handler;

		public ITorchListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/source/TorchListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnTorchStateChanged(TorchState state)
		{
			// The local copy keeps the null check and the call on the same delegate even if
			// Handler is reassigned in between.
			EventHandler<TorchEventArgs> handler = Handler;
			if (handler != null)
				handler (sender, new TorchEventArgs(state));
		}

		internal static bool __IsEmpty (ITorchListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
