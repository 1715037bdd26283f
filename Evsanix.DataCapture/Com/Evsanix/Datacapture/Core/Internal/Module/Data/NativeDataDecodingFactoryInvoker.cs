/*
 * Gives the binding runtime a concrete managed wrapper it can create around a Java object of the
 * registered NativeDataDecodingFactory class; it adds no members and routes all JNI lookups
 * through one static peer-member table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Data {

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/data/NativeDataDecodingFactory", DoNotGenerateAcw=true)]
	internal class NativeDataDecodingFactoryInvoker : NativeDataDecodingFactory {

		public NativeDataDecodingFactoryInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Shared by every instance, this maps the JNI class name to this managed type.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/data/NativeDataDecodingFactory", typeof (NativeDataDecodingFactoryInvoker));
	}
}
