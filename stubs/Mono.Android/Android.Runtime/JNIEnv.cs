// Stand-in for the Android runtime (Mono.Android): the JNI environment, with no Java VM behind it; calls return default values.
using System;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	public struct JValue
	{
		readonly long value;

		public JValue (bool value) { this.value = value ? 1 : 0; }
		public JValue (int value) { this.value = value; }
		public JValue (float value) { this.value = BitConverter.SingleToInt32Bits (value); }
		public JValue (IntPtr value) { this.value = (long) value; }
		public JValue (IJavaObject value) { this.value = value == null ? 0 : (long) value.Handle; }
	}

	public static unsafe class JNIEnv
	{
		public static IntPtr StartCreateInstance (string jniClassName, string signature, params JValue [] constructorParameters) => IntPtr.Zero;
		public static void FinishCreateInstance (IntPtr instance, string signature, params JValue [] constructorParameters) { }

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => IntPtr.Zero;
		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) => IntPtr.Zero;
		public static IntPtr GetStaticObjectField (IntPtr kls, IntPtr fieldID) => IntPtr.Zero;
		public static IntPtr GetObjectClass (IntPtr jobject) => IntPtr.Zero;
		public static string GetClassNameFromInstance (IntPtr jobject) => null;
		public static string GetJniName (Type type) => null;
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => false;

		public static IntPtr NewGlobalRef (IntPtr jobject) => jobject;
		public static void DeleteGlobalRef (IntPtr jobject) { }
		public static void DeleteLocalRef (IntPtr jobject) { }
		public static IntPtr ToLocalJniHandle (global::Java.Lang.Object value) => value == null ? IntPtr.Zero : value.Handle;
		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

		public static IntPtr NewString (string text) => IntPtr.Zero;
		public static string GetString (IntPtr value, JniHandleOwnership transfer) => null;
		public static IntPtr NewArray<T> (T [] array) => IntPtr.Zero;
		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;
		public static void CopyArray<T> (IntPtr src, T [] dest) { }
		public static void CopyArray<T> (T [] src, IntPtr dest) { }

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms = null) { }
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms = null) => false;
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms = null) => 0;
		public static long CallLongMethod (IntPtr jobject, IntPtr jmethod, JValue* parms = null) => 0;
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms = null) => IntPtr.Zero;
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms = null) { }
		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms = null) => false;
		public static long CallNonvirtualLongMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms = null) => 0;
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms = null) => IntPtr.Zero;
	}

	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}
}
