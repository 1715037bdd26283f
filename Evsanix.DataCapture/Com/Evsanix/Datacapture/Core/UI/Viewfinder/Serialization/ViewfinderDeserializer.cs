/*
 * Lets managed code drive a Java viewfinder deserializer through JNI. It works like the
 * location-selection wrapper: each member dispatches by name and signature through the shared
 * _members table on this object's Java handle and wraps any returned reference. The parameterless
 * constructor creates a new Java instance, while the internal constructor wraps an existing one.
 * ViewfinderFromJson parses JSON text directly. Warnings and _getAndResetLastViewfinder read state
 * that the Java object keeps between calls.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.UI.Viewfinder;

namespace Com.Evsanix.Datacapture.Core.UI.Viewfinder.Serialization {
	/// <summary>
	/// <para>Deserializer for <c><see cref="global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder"/></c>. The viewfinder is first deserialized through <c><see cref="global::Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializer"/></c>, and can then be obtained through the <c>_getAndResetLastViewfinder</c> method, which also resets it.</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/viewfinder/serialization/ViewfinderDeserializer", DoNotGenerateAcw=true)]
	public sealed class ViewfinderDeserializer : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether the wrapper takes over that
		/// reference.
		/// </summary>
		internal ViewfinderDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder.serialization']/class[@name='ViewfinderDeserializer']/constructor[@name='ViewfinderDeserializer' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ViewfinderDeserializer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a handle is already bound, so one wrapper never gets two Java
			// instances.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// The new Java object is created for this object's runtime type, bound through
			// SetHandle, and then finished; the local reference passes to the wrapper.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Member table for this Java class, created once and shared by all instances.
		/// </summary>
		internal static readonly JniPeerMembers _members =             new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/serialization/ViewfinderDeserializer", typeof (ViewfinderDeserializer));

		public unsafe global::System.Collections.Generic.IList<string> Warnings {
			[Register ("getWarnings", "()Ljava/util/List;", "")]
			get {
				// Wraps the Java warnings list as IList<string> instead of copying it; the `!`
				// performs no null check.
				const string __id = "getWarnings.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Takes no arguments; whatever reset the name refers to happens inside the Java method,
		/// and the result is wrapped as IViewfinder.
		/// </summary>
		[Register ("_getAndResetLastViewfinder", "()Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;", "")]
		public unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder _getAndResetLastViewfinder ()
		{
			const string __id = "_getAndResetLastViewfinder.()Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		[Register ("viewfinderFromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;", "")]
		public unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder ViewfinderFromJson (string? jsonData)
		{
			// A null jsonData is sent as a Java null; otherwise a new local string reference is
			// created for the call.
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "viewfinderFromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_jsonData);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Deleted in finally so the local string reference is released even when the Java
				// parse throws.
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

	}
}
