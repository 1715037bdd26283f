/*
 * Binds the sealed Java class NoLocationSelection. It can be created empty or around a
 * NativeNoLocationSelection. Its _impl and _locationSelectionImpl calls return objects typed as
 * NativeNoLocationSelection and NativeLocationSelection. Because the class is sealed, its methods
 * go through the non-virtual invoke path, and it has no Invoker or callback handlers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Area {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/area/NoLocationSelection", DoNotGenerateAcw=true)]
	public sealed class NoLocationSelection : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NoLocationSelection']/constructor[@name='NoLocationSelection' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NoLocationSelection () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means Java already made the object and is attaching this peer, so
			// construction is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Runs the no-argument Java constructor in two steps. SetHandle, placed between
				// them, hands the local reference to this peer.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NoLocationSelection']/constructor[@name='NoLocationSelection' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.area.NativeNoLocationSelection']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/area/NativeNoLocationSelection;)V", "")]
		public unsafe NoLocationSelection (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeNoLocationSelection impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Applies the same guard as the no-argument constructor.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null impl is sent to Java as a null reference. A non-null impl passes its
				// existing handle, so no extra reference is made or released here.
				__args [0] = new JniArgumentValue ((object) impl == null ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
				// The argument array goes to both steps because this signature string selects the
				// Java constructor that takes impl.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/area/NativeNoLocationSelection;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/area/NativeNoLocationSelection;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NoLocationSelection']/method[@name='_impl' and count(parameter)=0]"
		[Register ("_impl", "()Lcom/evsanix/datacapture/core/internal/sdk/area/NativeNoLocationSelection;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeNoLocationSelection _impl ()
		{
			const string __id = "_impl.()Lcom/evsanix/datacapture/core/internal/sdk/area/NativeNoLocationSelection;";
			try {
				// The sealed class uses the non-virtual invoke path because no managed subclass
				// can override _impl. The returned local reference passes to the peer.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeNoLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NoLocationSelection']/method[@name='_locationSelectionImpl' and count(parameter)=0]"
		[Register ("_locationSelectionImpl", "()Lcom/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection _locationSelectionImpl ()
		{
			const string __id = "_locationSelectionImpl.()Lcom/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection;";
			try {
				// Returns the object typed as NativeLocationSelection. If no more specific peer
				// type exists for it, GetObject yields NativeLocationSelectionInvoker, because the
				// base class is abstract.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		internal static IntPtr class_ref {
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
		/// This constructor is internal, so only the runtime and this assembly wrap existing
		/// handles; outside code has only the two creating constructors.
		/// </summary>
		internal NoLocationSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/area/NoLocationSelection", typeof (NoLocationSelection));
	}
}
