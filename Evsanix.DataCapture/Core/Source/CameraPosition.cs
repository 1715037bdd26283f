/*
 * Wraps a Java enum with three constants as a sealed C# class, so each constant is a Java object
 * reached over JNI rather than a C# enum value. The static fields and methods are looked up
 * through the shared _members table by name plus JNI type descriptor. The three properties read
 * the Java static fields on each access, and ValueOf and Values call the enum's static Java
 * methods and turn the returned local references into managed wrappers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/enum[@name='CameraPosition']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/source/CameraPosition", DoNotGenerateAcw=true)]
	public sealed class CameraPosition : global::Java.Lang.Enum {
		/// <summary>
		/// Binds the Java class name to this managed type, and all field reads and method calls
		/// below resolve through it, so the class string must match the Java class exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/CameraPosition", typeof (CameraPosition));

		[global::Android.Runtime.Register ("UNSPECIFIED")]
		public static global::Evsanix.DataCapture.Core.Source.CameraPosition Unspecified {
			get {
				// Each read fetches the static field again over JNI and wraps it, with nothing
				// cached in a C# field. TransferLocalRef hands the local reference to the wrapper
				// so it is released there.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPosition> (_members.StaticFields.GetObjectValue ("UNSPECIFIED.Lcom/evsanix/datacapture/core/source/CameraPosition;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("USER_FACING")]
		public static global::Evsanix.DataCapture.Core.Source.CameraPosition UserFacing {
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPosition> (_members.StaticFields.GetObjectValue ("USER_FACING.Lcom/evsanix/datacapture/core/source/CameraPosition;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("WORLD_FACING")]
		public static global::Evsanix.DataCapture.Core.Source.CameraPosition WorldFacing {
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPosition> (_members.StaticFields.GetObjectValue ("WORLD_FACING.Lcom/evsanix/datacapture/core/source/CameraPosition;").Handle, JniHandleOwnership.TransferLocalRef);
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

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and the managed type that this
		/// binding maps, for use by the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped, and transfer says whether the wrapper
		/// takes over the given reference.
		/// </summary>
		internal CameraPosition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/enum[@name='CameraPosition']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraPosition;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Source.CameraPosition ValueOf (string name)
		{
			// Creates a Java string local reference that this method owns and must free.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The key is the method name followed by its JNI signature.
				var __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/source/CameraPosition;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPosition> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so the string's local reference is never
				// left behind.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/enum[@name='CameraPosition']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/source/CameraPosition;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Source.CameraPosition[] Values ()
		{
			// Null is passed because the method takes no arguments. GetArray copies the returned
			// Java array into a managed array of wrappers.
			return (global::Evsanix.DataCapture.Core.Source.CameraPosition[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/source/CameraPosition;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.Source.CameraPosition));
		}
	}
}
