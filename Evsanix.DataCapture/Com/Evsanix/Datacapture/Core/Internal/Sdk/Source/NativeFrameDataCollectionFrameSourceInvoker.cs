/*
 * Concrete wrapper for a Java NativeFrameDataCollectionFrameSource that has no managed subclass,
 * such as one returned by Create. No override here does any work of its own. Each one looks up the
 * Java method by name and signature, calls it virtually on the wrapped object, and wraps any
 * returned object with TransferLocalRef. Null arguments reach Java as null.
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
	internal class NativeFrameDataCollectionFrameSourceInvoker : NativeFrameDataCollectionFrameSource {

		/// <summary>
		/// Keyed to the invoker type so that ThresholdType reports it, while the class path stays
		/// that of the abstract Java class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource", typeof (NativeFrameDataCollectionFrameSourceInvoker));

		/// <summary>
		/// This type has no constructor that creates a Java object; it only wraps one that already
		/// exists.
		/// </summary>
		public NativeFrameDataCollectionFrameSourceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker type in place of the base class's value.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Each read calls getCurrentState on the Java object again, because nothing is cached on
		/// the managed side.
		/// </summary>
		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState CurrentState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getCurrentState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")]
			get {
				const string __id = "getCurrentState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
		
				// The call takes no arguments, so null is passed in place of an argument array.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Takes over the local reference returned by Java; a Java null yields null.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same path as CurrentState, calling getDesiredState.
		/// </summary>
		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState DesiredState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getDesiredState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")]
			get {
				const string __id = "getDesiredState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
		
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='addListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0)
		{
			// Key format is the name, a dot, then the JNI signature; the V marks a void return.
			const string __id = "addListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The listener's own Java handle is passed for the call; a null listener becomes a
			// Java null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Dispatches virtually, so the Java object's class picks the implementation.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='asFrameSource' and count(parameter)=0]"
		[global::Android.Runtime.Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource AsFrameSource ()
		{
			const string __id = "asFrameSource.()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;";
		
			// The call takes no arguments, so null is passed in place of an argument array.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Wraps the returned NativeFrameSource and takes over its local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener p0)
		{
			// Mirrors AddListenerAsync, using removeListenerAsync's name and signature.
			const string __id = "removeListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='setRepeatAsync' and count(parameter)=1]"
		[global::Android.Runtime.Register ("setRepeatAsync", "(Z)V", "GetSetRepeatAsync_ZHandler")]
		public override unsafe void SetRepeatAsync (bool p0)
		{
			const string __id = "setRepeatAsync.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The bool is passed directly as a JNI boolean, so no handle is involved.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='switchToDesiredStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[global::Android.Runtime.Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState p0)
		{
			const string __id = "switchToDesiredStateAsyncAndroid.(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null state is passed as a Java null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Java's returned future is wrapped with TransferLocalRef, so the wrapper owns that
			// reference.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
