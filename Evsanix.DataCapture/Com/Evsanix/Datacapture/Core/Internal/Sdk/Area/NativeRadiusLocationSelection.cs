/*
 * Binds the abstract Java class NativeRadiusLocationSelection, which exposes a radius as a
 * FloatWithUnit and a conversion to NativeLocationSelection. Managed code calls Java through
 * NativeRadiusLocationSelectionInvoker, whose overrides invoke the Java methods. Java calls
 * managed subclasses through the n_ static callbacks, which the Get...Handler methods hand out
 * under the names given in the Register attributes. The static Create factory builds an instance
 * on the Java side and returns its managed peer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Area {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/area/NativeRadiusLocationSelection", DoNotGenerateAcw=true)]
	public abstract class NativeRadiusLocationSelection : global::Java.Lang.Object {
		/// <summary>
		/// The callback delegate is built once, on first request, and kept in a static field so it
		/// stays reachable while Java holds the native method bound to it.
		/// </summary>
		static Delegate cb_getRadius;
#pragma warning disable 0169
		static Delegate GetGetRadiusHandler ()
		{
			if (cb_getRadius == null) {
				// JNINativeWrapper wraps n_GetRadius so that a managed exception is passed back to
				// Java instead of escaping through the native frame.
				cb_getRadius = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRadius);
			}
			return cb_getRadius;
		}

		static IntPtr n_GetRadius (IntPtr jnienv, IntPtr native__this)
		{
			// native__this belongs to the Java caller, so DoNotTransfer leaves it alone. GetObject
			// finds or creates the managed peer, and that peer's Radius override supplies the
			// value.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRadiusLocationSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRadiusLocationSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle returns a fresh local reference, which the Java caller then owns.
			return JNIEnv.ToLocalJniHandle (__this.Radius);
		}
#pragma warning restore 0169

		static Delegate cb_asLocationSelection;
#pragma warning disable 0169
		static Delegate GetAsLocationSelectionHandler ()
		{
			if (cb_asLocationSelection == null) {
				cb_asLocationSelection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsLocationSelection);
			}
			return cb_asLocationSelection;
		}

		static IntPtr n_AsLocationSelection (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRadiusLocationSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRadiusLocationSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Follows the same pattern as n_GetRadius: the override's NativeLocationSelection is
			// returned to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.AsLocationSelection ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NativeRadiusLocationSelection']/constructor[@name='NativeRadiusLocationSelection' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeRadiusLocationSelection () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Java creation is skipped when the peer is being attached to a Java object that
			// already exists.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creation takes two steps and uses GetType() so that a managed subclass gets its
				// own Java type. The new local reference passes to this peer before construction
				// finishes.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NativeRadiusLocationSelection']/method[@name='getRadius' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Radius {
			// The third Register argument names GetGetRadiusHandler, which the runtime uses to
			// bind Java's getRadius to managed overrides.
			[Register ("getRadius", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetGetRadiusHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NativeRadiusLocationSelection']/method[@name='asLocationSelection' and count(parameter)=0]"
		[Register ("asLocationSelection", "()Lcom/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection;", "GetAsLocationSelectionHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection AsLocationSelection ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.area']/class[@name='NativeRadiusLocationSelection']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.FloatWithUnit']]"
		[Register ("create", "(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)Lcom/evsanix/datacapture/core/internal/sdk/area/NativeRadiusLocationSelection;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRadiusLocationSelection Create (global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit? radius)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null radius is passed as a Java null reference. Otherwise the peer's existing
			// handle is passed, and no new reference is made.
			__args [0] = new JniArgumentValue ((object) radius == null ? IntPtr.Zero : ((global::Java.Lang.Object) radius).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;)Lcom/evsanix/datacapture/core/internal/sdk/area/NativeRadiusLocationSelection;", __args);
			// TransferLocalRef lets the returned peer take over the local reference that Java
			// returned, so the reference is not leaked.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRadiusLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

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
		/// Wraps an existing Java object. The runtime takes this path, through the Invoker, when
		/// Java objects of this type come into managed code.
		/// </summary>
		protected NativeRadiusLocationSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/area/NativeRadiusLocationSelection", typeof (NativeRadiusLocationSelection));
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/area/NativeRadiusLocationSelection", DoNotGenerateAcw=true)]
	internal class NativeRadiusLocationSelectionInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeRadiusLocationSelection {

		/// <summary>
		/// The runtime constructs this for a Java object whose class has no more specific managed
		/// peer type, because the abstract base cannot be instantiated.
		/// </summary>
		public NativeRadiusLocationSelectionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/area/NativeRadiusLocationSelection", typeof (NativeRadiusLocationSelectionInvoker));

		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit Radius {
			[Register ("getRadius", "()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;", "GetGetRadiusHandler")]
			get {
				const string __id = "getRadius.()Lcom/evsanix/datacapture/core/common/geometry/FloatWithUnit;";
				try {
					// InvokeAbstractObjectMethod dispatches virtually, so the Java subclass's
					// getRadius implementation runs.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		[Register ("asLocationSelection", "()Lcom/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection;", "GetAsLocationSelectionHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection AsLocationSelection ()
		{
			const string __id = "asLocationSelection.()Lcom/evsanix/datacapture/core/internal/sdk/area/NativeLocationSelection;";
			try {
				// Makes a virtual Java call to asLocationSelection and hands the returned local
				// reference to the peer that GetObject produces.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Area.NativeLocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
