/*
 * Wraps a Java enum with nine constants so managed code can read each one as a static property,
 * list them all, or look one up by name. Each constant property looks up its Java static field ID
 * once, keeps it in its own static IntPtr, then reads the field again on every get. It hands the
 * returned local reference to Java.Lang.Object.GetObject, which yields the managed wrapper. Every
 * Java access goes through the shared _members descriptor, and class_ref reads the Java class
 * handle from it. C# static initialization sets that descriptor up before any static member reads
 * it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Geometry
{
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/geometry/Anchor", DoNotGenerateAcw=true)]
	public sealed partial class Anchor : global::Java.Lang.Enum {
		/// <summary>
		/// Cached JNI field ID for BOTTOM_CENTER. IntPtr.Zero means it has not been looked up yet,
		/// so the lookup below runs only until it first succeeds.
		/// </summary>
		static IntPtr BOTTOM_CENTER_jfieldId;
		[Register ("BOTTOM_CENTER")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? BottomCenter {
			get {
				// A field ID stays valid for the class, so it is fetched once and reused, while
				// the field's value is read fresh on each get. The type descriptor string must
				// match the Java field's type exactly or the lookup fails.
				if (BOTTOM_CENTER_jfieldId == IntPtr.Zero)
					BOTTOM_CENTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOTTOM_CENTER", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BOTTOM_CENTER_jfieldId);
				// GetStaticObjectField returns a JNI local reference, and TransferLocalRef lets
				// GetObject take ownership of it and release it, so repeated gets do not pile up
				// local references.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy caching as BottomCenter, with one cached ID per constant; each of the
		/// following properties repeats this pattern under its own Java field name.
		/// </summary>
		static IntPtr BOTTOM_LEFT_jfieldId;
		[Register ("BOTTOM_LEFT")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? BottomLeft {
			get {
				if (BOTTOM_LEFT_jfieldId == IntPtr.Zero)
					BOTTOM_LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOTTOM_LEFT", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BOTTOM_LEFT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr BOTTOM_RIGHT_jfieldId;
		[Register ("BOTTOM_RIGHT")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? BottomRight {
			get {
				if (BOTTOM_RIGHT_jfieldId == IntPtr.Zero)
					BOTTOM_RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOTTOM_RIGHT", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BOTTOM_RIGHT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// CENTER follows the same pattern: the field ID is resolved on first use, and the value is
		/// read and wrapped on every get.
		/// </summary>
		static IntPtr CENTER_jfieldId;
		[Register ("CENTER")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? Center {
			get {
				if (CENTER_jfieldId == IntPtr.Zero)
					CENTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CENTER", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CENTER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr CENTER_LEFT_jfieldId;
		[Register ("CENTER_LEFT")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? CenterLeft {
			get {
				if (CENTER_LEFT_jfieldId == IntPtr.Zero)
					CENTER_LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CENTER_LEFT", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CENTER_LEFT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr CENTER_RIGHT_jfieldId;
		[Register ("CENTER_RIGHT")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? CenterRight {
			get {
				if (CENTER_RIGHT_jfieldId == IntPtr.Zero)
					CENTER_RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CENTER_RIGHT", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CENTER_RIGHT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The three TOP_ constants mirror the BOTTOM_ ones, each with its own ID cache and the
		/// same type descriptor.
		/// </summary>
		static IntPtr TOP_CENTER_jfieldId;
		[Register ("TOP_CENTER")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? TopCenter {
			get {
				if (TOP_CENTER_jfieldId == IntPtr.Zero)
					TOP_CENTER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOP_CENTER", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TOP_CENTER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr TOP_LEFT_jfieldId;
		[Register ("TOP_LEFT")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? TopLeft {
			get {
				if (TOP_LEFT_jfieldId == IntPtr.Zero)
					TOP_LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOP_LEFT", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TOP_LEFT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr TOP_RIGHT_jfieldId;
		[Register ("TOP_RIGHT")]
		public static global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? TopRight {
			get {
				if (TOP_RIGHT_jfieldId == IntPtr.Zero)
					TOP_RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOP_RIGHT", "Lcom/evsanix/datacapture/core/common/geometry/Anchor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TOP_RIGHT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handle of the Java class, taken from _members; the static field lookups and reads above
		/// pass it as the class argument.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared descriptor lets the Java.Lang.Object base run its own JNI calls
		/// through this class's cached members.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the bound Java class and managed type, which the
		/// Java.Lang.Object base uses when choosing how to dispatch calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation constructor: GetObject uses it to wrap an existing Java constant, and
		/// transfer says whether the wrapper takes over the reference. Being internal, it lets no
		/// outside code create new constants.
		/// </summary>
		internal Anchor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One descriptor for the class, keyed by the Java class name and this managed type; every
		/// static call and field lookup in the class resolves through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/geometry/Anchor", typeof (Anchor));
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "")]
		internal static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Anchor? ValueOf (string? name)
		{
			// The managed name is copied into a new Java string local reference, and the finally
			// block deletes it whether or not the call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// A one-slot argument buffer on the stack carries the string reference into the
				// JNI call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The member key joins the Java method name and its JNI signature. Java's valueOf
				// throws for a name that matches no constant, and that exception leaves this
				// method after the finally block has run.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/common/geometry/Anchor;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Anchor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[Register ("values", "()[Lcom/evsanix/datacapture/core/common/geometry/Anchor;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Anchor[]? GetValues ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/common/geometry/Anchor;";
			// Java's values() hands back a new array on each call, and JNIEnv.GetArray copies it
			// into a managed Anchor array and releases the local reference. Changing the returned
			// array therefore has no effect on later calls.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (global::Evsanix.DataCapture.Core.Common.Geometry.Anchor[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.Common.Geometry.Anchor));
		}

	}
}
