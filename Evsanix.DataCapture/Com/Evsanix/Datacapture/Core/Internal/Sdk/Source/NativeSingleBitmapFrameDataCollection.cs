/*
 * Mirrors the Java class NativeSingleBitmapFrameDataCollection, a sized collection that Get
 * indexes into. The static Create passes a NativeBitmapInfo by handle to a Java factory and wraps
 * the collection it returns. Size and Get(int) are abstract; Java reaches managed subclasses
 * through n_GetSize and n_Get_I, and NativeSingleBitmapFrameDataCollectionInvoker implements them
 * for plain Java instances by calling the Java methods. The managed side never checks Get's index
 * against Size; any range checking is left to the implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", DoNotGenerateAcw=true)]
	public abstract class NativeSingleBitmapFrameDataCollection : global::Java.Lang.Object {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeBitmapInfo']]"
		[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapInfo;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;", "")]
		public unsafe static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection Create (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapInfo bitmapInfo)
		{
			const string __id = "create.(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapInfo;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bitmap info travels by handle; a null argument becomes a null Java
				// reference.
				__args [0] = new JniArgumentValue ((bitmapInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bitmapInfo).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the Java collection returned by the factory, taking over its local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the Java getSize native method, created on first request and reused after
		/// that.
		/// </summary>
		static Delegate cb_getSize;
#pragma warning disable 0169
		static Delegate GetGetSizeHandler ()
		{
			if (cb_getSize == null)
				cb_getSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSize);
			return cb_getSize;
		}

		static int n_GetSize (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer without taking over Java's reference and returns its Size as
			// a JNI int.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Size;
		}
#pragma warning restore 0169

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Table shared by Create and by instance lookups made through this type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", typeof (NativeSingleBitmapFrameDataCollection));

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
		/// Wraps an existing Java object; the Invoker constructor goes through here.
		/// </summary>
		protected NativeSingleBitmapFrameDataCollection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for the Java "get(I)" method; the _I suffix marks the int parameter in
		/// the handler name.
		/// </summary>
		static Delegate cb_get_I;
#pragma warning disable 0169
		static Delegate GetGet_IHandler ()
		{
			if (cb_get_I == null)
				cb_get_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Get_I);
			return cb_get_I;
		}

		static IntPtr n_Get_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the returned frame data, and a
			// null result gives a null reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Get (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='get' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("get", "(I)Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;", "GetGet_IHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData Get (int p0);

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/constructor[@name='NativeSingleBitmapFrameDataCollection' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeSingleBitmapFrameDataCollection () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that was already attached means the Java object exists and is paired with
			// this instance, so none is created here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creation uses the runtime subclass type, and the handle is attached before
				// FinishCreateInstance runs the Java no-argument constructor.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='getSize' and count(parameter)=0]"
		public abstract int Size {
			// The Register attribute on the getter links Java's getSize to GetGetSizeHandler, so
			// managed subclasses answer it.
			[global::Android.Runtime.Register ("getSize", "()I", "GetGetSizeHandler")]
			get;
		}

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", DoNotGenerateAcw=true)]
	internal class NativeSingleBitmapFrameDataCollectionInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection {

		/// <summary>
		/// Invoker-specific table resolving calls on the same Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", typeof (NativeSingleBitmapFrameDataCollectionInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Attaches to an existing Java collection by handle.
		/// </summary>
		public NativeSingleBitmapFrameDataCollectionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override unsafe int Size {
#pragma warning disable 0169
			[Register ("getSize", "()I", "GetGetSizeHandler")]
			get {
				const string __id = "getSize.()I";
				// "()I" is a JNI int, returned directly with no wrapping.
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
#pragma warning restore 0169
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='get' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("get", "(I)Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;", "GetGet_IHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData Get (int p0)
		{
			const string __id = "get.(I)Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The index is passed as a plain jint with no check on the managed side, so an
				// out-of-range index is handled by the Java implementation.
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Wraps the returned Java frame data, taking over its local reference; a null
				// result becomes null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

}
