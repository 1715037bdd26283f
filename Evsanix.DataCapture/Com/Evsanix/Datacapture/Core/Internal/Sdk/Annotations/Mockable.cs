/*
 * Exposes a Java annotation to managed code in two forms: a marker attribute with no members, and
 * an invoker that wraps a live Java object implementing the IMockable interface. The invoker
 * checks the handle's type in Validate before the base constructor stores it. It then keeps a
 * global reference to the object's runtime class, and each method ID is looked up on that class
 * once and cached. Managed calls go out through JNIEnv, while the static n_ methods carry calls
 * the other way: they find the managed peer for a Java handle and convert the result back into a
 * JNI value.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations {

	/// <summary>Java annotation type.</summary>
	/// <java-name>com.evsanix.datacapture.core.internal.sdk.annotations.Mockable</java-name>
	[global::Android.Runtime.Annotation ("com.evsanix.datacapture.core.internal.sdk.annotations.Mockable")]
	public class MockableAttribute : global::System.Attribute {
		/// <summary>
		/// Takes no arguments and stores nothing, so applying the attribute only marks its target.
		/// </summary>
		public MockableAttribute ()
		{
		}
	}

	/// <java-name>com/evsanix/datacapture/core/internal/sdk/annotations/Mockable</java-name>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/annotations/Mockable", DoNotGenerateAcw=true)]
	internal class IMockableInvoker : global::Java.Lang.Object, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable {
		/// <summary>
		/// Global reference to the wrapped object's own class, not the interface class; every
		/// method ID below is looked up on it, it is created in the constructor, and Dispose sets
		/// it back to zero.
		/// </summary>
		IntPtr class_ref;

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/annotations/Mockable", typeof (IMockableInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Uses the instance's concrete class rather than the interface class held in _members.
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>Explicit type conversion from <c>IntPtr</c> to <see cref="global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable"/>.</summary>
		public static IMockable GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object is not an instance of
		/// the interface throws InvalidCastException before the base class stores it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.internal.sdk.annotations.Mockable"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check keeps a second Dispose from deleting the same global reference twice,
			// and the class reference is released before the base class disposes the instance.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IMockableInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives a local reference that is valid only in the current native
			// frame, so it is promoted to a global one and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static IntPtr java_class_ref {
			// Class of the interface itself, used by Validate; unlike class_ref it does not depend
			// on the instance.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr id_annotationType;
		public unsafe global::Java.Lang.Class AnnotationType ()
		{
			// The lookup happens on the first call only; the ID stays usable because the global
			// reference in class_ref keeps the class loaded.
			if (id_annotationType == IntPtr.Zero)
				id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
			// TransferLocalRef lets the returned wrapper take over the local reference that
			// CallObjectMethod returns.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_annotationType;
#pragma warning disable 0169
		static Delegate GetAnnotationTypeHandler ()
		{
			if (cb_annotationType == null)
				cb_annotationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AnnotationType);
			return cb_annotationType;
		}

		static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the caller still owns native__this.
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands Java a new local reference for the result.
			return JNIEnv.ToLocalJniHandle (__this.AnnotationType ());
		}
#pragma warning restore 0169

		IntPtr id_equals_Ljava_lang_Object_;
		public unsafe bool Equals (global::Java.Lang.Object obj)
		{
			if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
				id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (obj);
			return JNIEnv.CallBooleanMethod  (Handle, id_equals_Ljava_lang_Object_, __args);
		}

		static Delegate cb_equals_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetEquals_Ljava_lang_Object_Handler ()
		{
			if (cb_equals_Ljava_lang_Object_ == null)
				cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Equals_Ljava_lang_Object_);
			return cb_equals_Ljava_lang_Object_;
		}

		static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
		{
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			return __this.Equals (obj);
		}
#pragma warning restore 0169

		IntPtr id_hashCode;
		public unsafe int GetHashCode ()
		{
			if (id_hashCode == IntPtr.Zero)
				id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_hashCode);
		}

		static Delegate cb_hashCode;
#pragma warning disable 0169
		static Delegate GetGetHashCodeHandler ()
		{
			if (cb_hashCode == null)
				cb_hashCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHashCode);
			return cb_hashCode;
		}

		static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetHashCode ();
		}
#pragma warning restore 0169

		IntPtr id_toString;
		public unsafe string ToString ()
		{
			if (id_toString == IntPtr.Zero)
				id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
			// Copies the Java string into a managed string and releases the local reference to it.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_toString;
#pragma warning disable 0169
		static Delegate GetToStringHandler ()
		{
			if (cb_toString == null)
				cb_toString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToString);
			return cb_toString;
		}

		static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
		{
			Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Annotations.IMockable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ToString ());
		}
#pragma warning restore 0169

	}

}
