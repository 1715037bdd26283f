/*
 * Lets managed code hand Java the factory it should use to create HTTPS sessions. Every member
 * goes through one static peer-member table, which resolves the Java class once and caches method
 * lookups. The static SetFactory passes the factory's Java handle to the Java setFactory method.
 * The invoker subclass gives the runtime a concrete managed wrapper for Java instances of this
 * abstract class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttps", DoNotGenerateAcw=true)]
	public abstract partial class NativeHttps : global::Java.Lang.Object {


		/// <summary>
		/// Holds the JNI class and member lookups for this Java class name; the constructor and
		/// SetFactory both resolve their Java methods through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttps", typeof (NativeHttps));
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
		/// Used by the runtime to wrap an existing Java object; transfer decides whether this
		/// wrapper takes over the JNI reference it is given.
		/// </summary>
		protected NativeHttps (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeHttps () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound, so creating another would
			// give one managed object two Java peers.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing the runtime type lets a managed subclass get its own Java counterpart
				// class instead of the base one. SetHandle then takes over the local reference,
				// and FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("setFactory", "(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionFactory;)V", "")]
		public static unsafe void SetFactory (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsSessionFactory? factory)
		{
			const string __id = "setFactory.(Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsSessionFactory;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null factory is sent as a zero handle, which Java sees as null; otherwise the
			// factory's own Java peer is passed.
			__args [0] = new JniArgumentValue ((factory == null) ? IntPtr.Zero : ((global::Java.Lang.Object) factory).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttps", DoNotGenerateAcw=true)]
	internal partial class NativeHttpsInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttps {

		/// <summary>
		/// The 'new' field hides the base table, so lookups resolve against the invoker type while
		/// naming the same Java class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttps", typeof (NativeHttpsInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by the runtime when a Java object of the abstract type reaches managed code and
		/// no managed subclass exists to wrap it.
		/// </summary>
		public NativeHttpsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}

}
