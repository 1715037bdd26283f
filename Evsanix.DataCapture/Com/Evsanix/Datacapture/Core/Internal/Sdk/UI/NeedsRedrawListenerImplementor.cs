/*
 * Adapts a C# event handler to the Java redraw listener interface. Java calls to
 * SetNeedsRedrawInMillis are raised as NeedsRedrawEventArgs carrying the same int, with the stored
 * sender.
 */
using System;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI {
	public class NeedsRedrawEventArgs : global::System.EventArgs {

		public NeedsRedrawEventArgs (int p0)
		{
			this.p0 = p0;
		}
		int p0;
		public int P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/internal/sdk/ui/NeedsRedrawListenerImplementor")]
	internal sealed class INeedsRedrawListenerImplementor : global::Java.Lang.Object, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListener {
		/// <summary>
		/// Creates the Java-side peer object through its no-argument constructor, then records the
		/// sender that every raised event reports.
		/// </summary>
		public INeedsRedrawListenerImplementor (object? sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/internal/sdk/ui/NeedsRedrawListenerImplementor", "()V", Array.Empty<JValue>()),
			JniHandleOwnership.TransferLocalRef
		)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V", Array.Empty<JValue>()); 
			this.sender = sender;
		}


		object? sender;

		public EventHandler<NeedsRedrawEventArgs>? Handler;
		public void SetNeedsRedrawInMillis (int p0)
		{
			// Copies the handler to a local before testing it, so the null check and the call see
			// the same delegate. With no handler attached, the call does nothing.
			EventHandler<NeedsRedrawEventArgs>? handler = Handler;
			if (handler != null)
				handler (sender, new NeedsRedrawEventArgs (p0));
		}

		/// <summary>
		/// True when no handler is attached.
		/// </summary>
		internal static bool __IsEmpty (INeedsRedrawListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
