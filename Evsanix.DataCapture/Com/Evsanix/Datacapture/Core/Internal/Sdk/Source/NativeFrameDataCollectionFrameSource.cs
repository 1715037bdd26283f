/*
 * Lets managed code subclass the abstract Java class NativeFrameDataCollectionFrameSource, or
 * obtain an instance from Java. The static Create passes a NativeSingleBitmapFrameDataCollection
 * to Java's create and wraps the object that comes back. For a managed subclass, control flows the
 * other way. The runtime asks for each handler named in a Register attribute, and the handler
 * caches a delegate to the matching n_ method. That n_ method then finds the managed peer and
 * calls the abstract member the subclass overrides. The abstract members read and change source
 * state and add or remove listeners. The state switch hands back a NativeWrappedFuture.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Source;
using Com.Evsanix.Datacapture.Core.Internal.Module.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource", DoNotGenerateAcw=true)]
	public abstract class NativeFrameDataCollectionFrameSource : global::Java.Lang.Object {

		/// <summary>
		/// JNI access to the Java class; the path must equal the class's JNI name, or lookups of
		/// its methods and constructors will not find them.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource", typeof (NativeFrameDataCollectionFrameSource));

		/// <summary>
		/// Raw handle of the Java class, read from _members on each access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the inherited Java.Lang.Object call machinery resolve members against this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, lets the runtime tell calls made on this exact type apart
		/// from calls made on a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object already exists, for example when GetObject wraps a result from
		/// Java; transfer decides whether this peer takes over the reference.
		/// </summary>
		protected NativeFrameDataCollectionFrameSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/constructor[@name='NativeFrameDataCollectionFrameSource' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeFrameDataCollectionFrameSource () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the runtime is already binding this peer to a Java-side
			// instance, so creating another Java object is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the actual runtime type, so that Java dispatches to a
			// managed subclass's overrides.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// TransferLocalRef lets this peer take over the local reference returned by
			// StartCreateInstance.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor only after the handle is set, so callbacks
			// made during construction resolve to this peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// One cached delegate per Java-callable member, filled lazily by the matching Get…Handler
		/// method below.
		/// </summary>
		static Delegate cb_getCurrentState;
		static Delegate cb_getDesiredState;
		static Delegate cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		static Delegate cb_asFrameSource;
		static Delegate cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		/// <summary>
		/// The _Z suffix follows the Z in the "(Z)V" signature, a single boolean parameter.
		/// </summary>
		static Delegate cb_setRepeatAsync_Z;
		static Delegate cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
#pragma warning restore 0169

		/// <summary>
		/// Called from Java for getCurrentState on a managed subclass; the receiver reference
		/// belongs to JNI, hence DoNotTransfer.
		/// </summary>
		static IntPtr n_GetCurrentState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands Java a new local reference to the state object that the override returned.
			return JNIEnv.ToLocalJniHandle (__this.CurrentState);
		}

		/// <summary>
		/// Same path as n_GetCurrentState, reading DesiredState instead.
		/// </summary>
		static IntPtr n_GetDesiredState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DesiredState);
		}

		/// <summary>
		/// Resolves the listener's managed peer without taking over the JNI reference, then passes
		/// it on; a null listener arrives as null.
		/// </summary>
		static void n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddListenerAsync (p0);
		}

		/// <summary>
		/// Returns the subclass's NativeFrameSource view to Java as a new local reference.
		/// </summary>
		static IntPtr n_AsFrameSource (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AsFrameSource ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeSingleBitmapFrameDataCollection']]"
		[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource Create (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection frames)
		{
			// Pairs the Java method name with its JNI signature; both must match the Java
			// declaration for the static lookup to succeed.
			const string __id = "create.(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null collection goes to Java as null; otherwise the collection's existing Java
				// handle is passed for this call only.
				__args [0] = new JniArgumentValue ((frames == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frames).Handle);
				// The wrapper takes over the returned local reference through TransferLocalRef; a
				// Java null result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Mirror of n_AddListenerAsync that forwards to RemoveListenerAsync.
		/// </summary>
		static void n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveListenerAsync (p0);
		}

		/// <summary>
		/// The boolean arrives as a plain value, so only the receiver needs a lookup.
		/// </summary>
		static void n_SetRepeatAsync_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetRepeatAsync (p0);
		}

		/// <summary>
		/// Resolves the requested FrameSourceState peer, calls the override, and returns its
		/// NativeWrappedFuture to Java as a new local reference.
		/// </summary>
		static IntPtr n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Evsanix.DataCapture.Core.Source.FrameSourceState p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SwitchToDesiredStateAsyncAndroid (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getCurrentState' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState CurrentState {
			// Only the getter is registered, as Java's getCurrentState; an override of
			// CurrentState is what Java reaches through n_GetCurrentState.
			[global::Android.Runtime.Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getDesiredState' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState DesiredState {
			// Registered as Java's getDesiredState and reached through n_GetDesiredState.
			[global::Android.Runtime.Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='addListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='asFrameSource' and count(parameter)=0]"
		[global::Android.Runtime.Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource AsFrameSource ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='setRepeatAsync' and count(parameter)=1]"
		[global::Android.Runtime.Register ("setRepeatAsync", "(Z)V", "GetSetRepeatAsync_ZHandler")]
		public abstract void SetRepeatAsync (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='switchToDesiredStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[global::Android.Runtime.Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState p0);

		/// <summary>
		/// Handler named in the getCurrentState registration; creates the wrapped delegate on the
		/// first request and returns the cached one afterwards.
		/// </summary>
		private static Delegate GetGetCurrentStateHandler ()
		{
			// The delegate shape (JNIEnv, receiver, returned reference) must match
			// n_GetCurrentState.
			if (cb_getCurrentState == null)
				cb_getCurrentState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentState);
			return cb_getCurrentState;
		}

		/// <summary>
		/// Same caching as GetGetCurrentStateHandler, for getDesiredState.
		/// </summary>
		private static Delegate GetGetDesiredStateHandler ()
		{
			if (cb_getDesiredState == null)
				cb_getDesiredState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDesiredState);
			return cb_getDesiredState;
		}

		/// <summary>
		/// Action shape: JNIEnv, receiver and listener, with no return value.
		/// </summary>
		private static Delegate GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			if (cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_);
			return cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		/// <summary>
		/// Cached delegate for asFrameSource, which returns an object reference.
		/// </summary>
		private static Delegate GetAsFrameSourceHandler ()
		{
			if (cb_asFrameSource == null)
				cb_asFrameSource = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsFrameSource);
			return cb_asFrameSource;
		}

		/// <summary>
		/// Same caching, for removeListenerAsync.
		/// </summary>
		private static Delegate GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			if (cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_);
			return cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		/// <summary>
		/// The third delegate parameter is bool, matching the Z in setRepeatAsync's signature.
		/// </summary>
		private static Delegate GetSetRepeatAsync_ZHandler ()
		{
			if (cb_setRepeatAsync_Z == null)
				cb_setRepeatAsync_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetRepeatAsync_Z);
			return cb_setRepeatAsync_Z;
		}

		/// <summary>
		/// Four IntPtr slots: JNIEnv, receiver, state argument and the returned future.
		/// </summary>
		private static Delegate GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler ()
		{
			if (cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == null)
				cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_);
			return cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		}

	}
}
