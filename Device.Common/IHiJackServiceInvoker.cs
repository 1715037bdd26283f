/*
 * Lets managed code call a Java object that implements device/common/IHiJackService through JNI,
 * and lets Java call into a managed implementation through static callbacks. Each wrapper member
 * follows one pattern: resolve a method ID on first use and cache it per instance, convert the
 * arguments, pack them into a stack-allocated JValue array, call through JNIEnv on Handle, then
 * free the local references it created. The constructor must finish before any call, because it
 * stores the class reference that every method ID lookup uses. The static n_ methods run the other
 * way: each turns the Java this pointer into the managed peer, converts its arguments and forwards
 * the call. Each Get...Handler method builds its delegate once and caches it in a static field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Device.Common {

	/// <summary>
	/// DoNotGenerateAcw=true binds this type to the existing Java interface name without generating
	/// an Android callable wrapper for it.
	/// </summary>
	[global::Android.Runtime.Register ("device/common/IHiJackService", DoNotGenerateAcw=true)]
	internal class IHiJackServiceInvoker : global::Java.Lang.Object, global::Device.Common.IHiJackService {
		/// <summary>
		/// Global reference to the runtime class of the wrapped Java object. The constructor
		/// creates it, every GetMethodID call resolves against it, and ThresholdClass returns it.
		/// This instance owns it and Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed IHiJackService for a JNI handle. transfer says whether this call
		/// takes over the JNI reference it was given.
		/// </summary>
		public static global::Device.Common.IHiJackService GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (handle, transfer);
		}
	
		/// <summary>
		/// Runs inside the constructor's base(...) argument, before the base constructor. If the
		/// Java object is not an instance of the interface, it throws InvalidCastException naming
		/// the object's actual Java class, and no wrapper is built. It returns the handle unchanged
		/// so it can be passed on inline.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "device.common.IHiJackService"));
			return handle;
		}
	
		/// <summary>
		/// Deletes the class reference before the base type releases the object handle. Zeroing the
		/// field makes a second Dispose skip the delete, so the same global reference is never
		/// deleted twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference that is valid only in the current JNI frame. It
		/// is promoted to a global reference so method IDs can be resolved on later calls, and then
		/// the local copy is freed. The code reads Handle, which the base constructor has already
		/// set from the validated handle.
		/// </summary>
		public IHiJackServiceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}


		
		/// <summary>
		/// Pattern for every member below: the static cb_ field holds one delegate shared by all
		/// instances, and the instance id_ field holds the JNI method ID, which stays zero until
		/// the first call from managed code.
		/// </summary>
		static Delegate cb_getCurrentKCMapFile;
		IntPtr id_getCurrentKCMapFile;
#pragma warning disable 0169
		/// <summary>
		/// Wraps n_GetCurrentKCMapFile in a delegate with the native shape (env, this) returning an
		/// object reference. The null check builds it only on the first request and returns the
		/// cached delegate after that.
		/// </summary>
		static Delegate GetGetCurrentKCMapFileHandler ()
		{
			if (cb_getCurrentKCMapFile == null)
				cb_getCurrentKCMapFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentKCMapFile);
			return cb_getCurrentKCMapFile;
		}
		/// <summary>
		/// Entry point for Java calling the managed implementation. DoNotTransfer is used because
		/// the this reference belongs to the JNI caller. The managed string result becomes a new
		/// Java string reference that is handed back to Java.
		/// </summary>
		static IntPtr n_GetCurrentKCMapFile (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CurrentKCMapFile);
		}
#pragma warning restore 0169

		/// <summary>
		/// Looks up getCurrentKCMapFile with signature ()Ljava/lang/String; on the first read and
		/// reuses the ID afterwards. TransferLocalRef lets GetString take over and release the
		/// local reference to the returned Java string after it builds the managed string.
		/// </summary>
		public unsafe string CurrentKCMapFile {
			get {
				if (id_getCurrentKCMapFile == IntPtr.Zero)
					id_getCurrentKCMapFile = JNIEnv.GetMethodID (class_ref, "getCurrentKCMapFile", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCurrentKCMapFile), JniHandleOwnership.TransferLocalRef);
			}
		}
		
		static Delegate cb_isDirectInputStyle;
		IntPtr id_isDirectInputStyle;
#pragma warning disable 0169
		static Delegate GetIsDirectInputStyleHandler ()
		{
			if (cb_isDirectInputStyle == null)
				cb_isDirectInputStyle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDirectInputStyle);
			return cb_isDirectInputStyle;
		}
		/// <summary>
		/// Forwards Java's call to the managed property. A boolean needs no reference conversion,
		/// so the value is returned directly.
		/// </summary>
		static bool n_IsDirectInputStyle (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsDirectInputStyle;
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature ()Z marks a no-argument Java method that returns boolean, so
		/// CallBooleanMethod is used and there are no references to free.
		/// </summary>
		public unsafe bool IsDirectInputStyle {
			get {
				if (id_isDirectInputStyle == IntPtr.Zero)
					id_isDirectInputStyle = JNIEnv.GetMethodID (class_ref, "isDirectInputStyle", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isDirectInputStyle);
			}
		}
		
		static Delegate cb_isFinishedHandle;
		IntPtr id_isFinishedHandle;
#pragma warning disable 0169
		static Delegate GetIsFinishedHandleHandler ()
		{
			if (cb_isFinishedHandle == null)
				cb_isFinishedHandle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFinishedHandle);
			return cb_isFinishedHandle;
		}
		/// <summary>
		/// Same forwarding shape as n_IsDirectInputStyle, for isFinishedHandle.
		/// </summary>
		static bool n_IsFinishedHandle (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsFinishedHandle;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same lazy lookup as the other boolean getters. Each instance keeps its own method ID, so
		/// a new wrapper repeats the lookup once.
		/// </summary>
		public unsafe bool IsFinishedHandle {
			get {
				if (id_isFinishedHandle == IntPtr.Zero)
					id_isFinishedHandle = JNIEnv.GetMethodID (class_ref, "isFinishedHandle", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isFinishedHandle);
			}
		}
		
		static Delegate cb_isKeyControlMode;
		IntPtr id_isKeyControlMode;
#pragma warning disable 0169
		static Delegate GetIsKeyControlModeHandler ()
		{
			if (cb_isKeyControlMode == null)
				cb_isKeyControlMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsKeyControlMode);
			return cb_isKeyControlMode;
		}
		/// <summary>
		/// Forwards Java's isKeyControlMode call to the managed peer found from the this pointer.
		/// </summary>
		static bool n_IsKeyControlMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsKeyControlMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads isKeyControlMode on the Java object, resolving the ()Z method ID on the first
		/// call.
		/// </summary>
		public unsafe bool IsKeyControlMode {
			get {
				if (id_isKeyControlMode == IntPtr.Zero)
					id_isKeyControlMode = JNIEnv.GetMethodID (class_ref, "isKeyControlMode", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isKeyControlMode);
			}
		}
		
		static Delegate cb_isUsingUnifiedKeycode;
		IntPtr id_isUsingUnifiedKeycode;
#pragma warning disable 0169
		static Delegate GetIsUsingUnifiedKeycodeHandler ()
		{
			if (cb_isUsingUnifiedKeycode == null)
				cb_isUsingUnifiedKeycode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUsingUnifiedKeycode);
			return cb_isUsingUnifiedKeycode;
		}
		/// <summary>
		/// Forwards Java's isUsingUnifiedKeycode call to the managed peer.
		/// </summary>
		static bool n_IsUsingUnifiedKeycode (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsUsingUnifiedKeycode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads isUsingUnifiedKeycode, using the cached ID after the first lookup.
		/// </summary>
		public unsafe bool IsUsingUnifiedKeycode {
			get {
				if (id_isUsingUnifiedKeycode == IntPtr.Zero)
					id_isUsingUnifiedKeycode = JNIEnv.GetMethodID (class_ref, "isUsingUnifiedKeycode", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isUsingUnifiedKeycode);
			}
		}
		
		static Delegate cb_getTestMode;
		IntPtr id_getTestMode;
#pragma warning disable 0169
		static Delegate GetGetTestModeHandler ()
		{
			if (cb_getTestMode == null)
				cb_getTestMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTestMode);
			return cb_getTestMode;
		}
		/// <summary>
		/// Returns the managed TestMode to Java as a plain int, with no reference conversion.
		/// </summary>
		static int n_GetTestMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TestMode;
		}
#pragma warning restore 0169

		public unsafe int TestMode {
			get {
				if (id_getTestMode == IntPtr.Zero)
					id_getTestMode = JNIEnv.GetMethodID (class_ref, "getTestMode", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getTestMode);
			}
		}
		
		static Delegate cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_;
		IntPtr id_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate shape (env, this, string, string, KeyEvent) with no result matches the void
		/// Java method broadcastKey.
		/// </summary>
		static Delegate GetBroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_Handler ()
		{
			if (cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ == null)
				cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_BroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_);
			return cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_;
		}
		/// <summary>
		/// Converts both Java strings with DoNotTransfer, because the caller owns its argument
		/// references. It also gets or makes a managed KeyEvent wrapper for the third argument
		/// before calling the managed BroadcastKey.
		/// </summary>
		static void n_BroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p2 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.BroadcastKey (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// The two strings are copied into new Java strings, which are local references owned here,
		/// and they are deleted only after CallVoidMethod returns. The KeyEvent passes its existing
		/// Handle, so it is not freed here. A null KeyEvent is passed as IntPtr.Zero, which is a
		/// Java null.
		/// </summary>
		public unsafe void BroadcastKey (string p0, string p1, global::Android.Views.KeyEvent p2)
		{
			if (id_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ == IntPtr.Zero)
				id_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ = JNIEnv.GetMethodID (class_ref, "broadcastKey", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/KeyEvent;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			JNIEnv.CallVoidMethod (Handle, id_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}
		
		static Delegate cb_changeKCMapFile_Ljava_lang_String_arrayB;
		IntPtr id_changeKCMapFile_Ljava_lang_String_arrayB;
#pragma warning disable 0169
		static Delegate GetChangeKCMapFile_Ljava_lang_String_arrayBHandler ()
		{
			if (cb_changeKCMapFile_Ljava_lang_String_arrayB == null)
				cb_changeKCMapFile_Ljava_lang_String_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_ChangeKCMapFile_Ljava_lang_String_arrayB);
			return cb_changeKCMapFile_Ljava_lang_String_arrayB;
		}
		/// <summary>
		/// Copies the Java byte array into a managed array. After the managed ChangeKCMapFile
		/// returns, it writes the managed contents back into the Java array, so any bytes the
		/// implementation changed reach the Java caller. For example, if the implementation sets
		/// p1[0] to 7, the caller's array holds 7 at index 0 on return. A null array skips the
		/// copy-back.
		/// </summary>
		static int n_ChangeKCMapFile_Ljava_lang_String_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var __ret = __this.ChangeKCMapFile (p0, p1);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The byte array is passed by copy, so after the call the Java array is copied back into
		/// p1 to show any writes the Java side made. For example, with a 16-byte buffer, bytes the
		/// Java method filled in are visible in p1 on return. The copy-back and the delete are both
		/// skipped when p1 is null. The int result is returned after the string reference has been
		/// released.
		/// </summary>
		public unsafe int ChangeKCMapFile (string p0, byte[] p1)
		{
			if (id_changeKCMapFile_Ljava_lang_String_arrayB == IntPtr.Zero)
				id_changeKCMapFile_Ljava_lang_String_arrayB = JNIEnv.GetMethodID (class_ref, "changeKCMapFile", "(Ljava/lang/String;[B)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			int __ret = JNIEnv.CallIntMethod (Handle, id_changeKCMapFile_Ljava_lang_String_arrayB, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			return __ret;
		}
		
		static Delegate cb_changeKCMapFileToDefault;
		IntPtr id_changeKCMapFileToDefault;
#pragma warning disable 0169
		/// <summary>
		/// Builds the cached delegate for changeKCMapFileToDefault, a call from Java that takes no
		/// arguments and returns a boolean.
		/// </summary>
		static Delegate GetChangeKCMapFileToDefaultHandler ()
		{
			if (cb_changeKCMapFileToDefault == null)
				cb_changeKCMapFileToDefault = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ChangeKCMapFileToDefault);
			return cb_changeKCMapFileToDefault;
		}
		static bool n_ChangeKCMapFileToDefault (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ChangeKCMapFileToDefault ();
		}
#pragma warning restore 0169

		/// <summary>
		/// A no-argument call that returns the Java boolean result, with nothing to convert or
		/// free.
		/// </summary>
		public unsafe bool ChangeKCMapFileToDefault ()
		{
			if (id_changeKCMapFileToDefault == IntPtr.Zero)
				id_changeKCMapFileToDefault = JNIEnv.GetMethodID (class_ref, "changeKCMapFileToDefault", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_changeKCMapFileToDefault);
		}
		
		static Delegate cb_changeTrayIcon_Landroid_view_KeyEvent_;
		IntPtr id_changeTrayIcon_Landroid_view_KeyEvent_;
#pragma warning disable 0169
		static Delegate GetChangeTrayIcon_Landroid_view_KeyEvent_Handler ()
		{
			if (cb_changeTrayIcon_Landroid_view_KeyEvent_ == null)
				cb_changeTrayIcon_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ChangeTrayIcon_Landroid_view_KeyEvent_);
			return cb_changeTrayIcon_Landroid_view_KeyEvent_;
		}
		/// <summary>
		/// Wraps the KeyEvent reference with DoNotTransfer before forwarding it to the managed
		/// ChangeTrayIcon. The wrapper does not own the caller's reference.
		/// </summary>
		static void n_ChangeTrayIcon_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ChangeTrayIcon (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the KeyEvent's own handle, or zero for null. No local reference is created, so
		/// nothing is freed after the void call.
		/// </summary>
		public unsafe void ChangeTrayIcon (global::Android.Views.KeyEvent p0)
		{
			if (id_changeTrayIcon_Landroid_view_KeyEvent_ == IntPtr.Zero)
				id_changeTrayIcon_Landroid_view_KeyEvent_ = JNIEnv.GetMethodID (class_ref, "changeTrayIcon", "(Landroid/view/KeyEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_changeTrayIcon_Landroid_view_KeyEvent_, __args);
		}
		
		static Delegate cb_getAllHiJackData;
		IntPtr id_getAllHiJackData;
#pragma warning disable 0169
		static Delegate GetGetAllHiJackDataHandler ()
		{
			if (cb_getAllHiJackData == null)
				cb_getAllHiJackData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllHiJackData);
			return cb_getAllHiJackData;
		}
		/// <summary>
		/// Turns the managed HiJackData array into a new Java array reference and returns it to
		/// Java.
		/// </summary>
		static IntPtr n_GetAllHiJackData (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetAllHiJackData ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The returned Java array's local reference is handed to GetArray, which builds a managed
		/// HiJackData[] using the element type given by typeof and then releases the reference.
		/// </summary>
		public unsafe global::Device.Common.HiJackData[] GetAllHiJackData ()
		{
			if (id_getAllHiJackData == IntPtr.Zero)
				id_getAllHiJackData = JNIEnv.GetMethodID (class_ref, "getAllHiJackData", "()[Ldevice/common/HiJackData;");
			return (global::Device.Common.HiJackData[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getAllHiJackData), JniHandleOwnership.TransferLocalRef, typeof (global::Device.Common.HiJackData));
		}
		
		static Delegate cb_getHijackingKeys;
		IntPtr id_getHijackingKeys;
#pragma warning disable 0169
		static Delegate GetGetHijackingKeysHandler ()
		{
			if (cb_getHijackingKeys == null)
				cb_getHijackingKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHijackingKeys);
			return cb_getHijackingKeys;
		}
		/// <summary>
		/// Same as n_GetAllHiJackData, but for the HijackingKeys array returned by the managed
		/// implementation.
		/// </summary>
		static IntPtr n_GetHijackingKeys (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetHijackingKeys ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Converts the returned Java HijackingKeys array into a managed array, which takes over
		/// the local reference.
		/// </summary>
		public unsafe global::Device.Common.HijackingKeys[] GetHijackingKeys ()
		{
			if (id_getHijackingKeys == IntPtr.Zero)
				id_getHijackingKeys = JNIEnv.GetMethodID (class_ref, "getHijackingKeys", "()[Ldevice/common/HijackingKeys;");
			return (global::Device.Common.HijackingKeys[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getHijackingKeys), JniHandleOwnership.TransferLocalRef, typeof (global::Device.Common.HijackingKeys));
		}

		/// <summary>
		/// Reference to the interface type itself, taken from _members. Validate uses it because it
		/// is static and runs before class_ref exists, and because it must check against the
		/// interface rather than the object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the concrete runtime class captured in the constructor.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Pairs with ThresholdClass by giving the managed peer type recorded in _members.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static Delegate cb_hasHardwareKey_I;
		IntPtr id_hasHardwareKey_I;
#pragma warning disable 0169
		static Delegate GetHasHardwareKey_IHandler ()
		{
			if (cb_hasHardwareKey_I == null)
				cb_hasHardwareKey_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_HasHardwareKey_I);
			return cb_hasHardwareKey_I;
		}
		/// <summary>
		/// The int key argument arrives as a Java int and is passed straight to the managed
		/// HasHardwareKey.
		/// </summary>
		static bool n_HasHardwareKey_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasHardwareKey (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// A primitive int goes into a JValue by value, so this call creates and frees no
		/// references.
		/// </summary>
		public unsafe bool HasHardwareKey (int p0)
		{
			if (id_hasHardwareKey_I == IntPtr.Zero)
				id_hasHardwareKey_I = JNIEnv.GetMethodID (class_ref, "hasHardwareKey", "(I)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_hasHardwareKey_I, __args);
		}
		
		static Delegate cb_hasWakeupRes_Landroid_view_KeyEvent_;
		IntPtr id_hasWakeupRes_Landroid_view_KeyEvent_;
#pragma warning disable 0169
		static Delegate GetHasWakeupRes_Landroid_view_KeyEvent_Handler ()
		{
			if (cb_hasWakeupRes_Landroid_view_KeyEvent_ == null)
				cb_hasWakeupRes_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasWakeupRes_Landroid_view_KeyEvent_);
			return cb_hasWakeupRes_Landroid_view_KeyEvent_;
		}
		/// <summary>
		/// Wraps the KeyEvent without taking ownership of it, then returns the managed boolean
		/// result to Java.
		/// </summary>
		static bool n_HasWakeupRes_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.HasWakeupRes (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the KeyEvent handle, or zero for null, and returns the Java boolean from
		/// hasWakeupRes.
		/// </summary>
		public unsafe bool HasWakeupRes (global::Android.Views.KeyEvent p0)
		{
			if (id_hasWakeupRes_Landroid_view_KeyEvent_ == IntPtr.Zero)
				id_hasWakeupRes_Landroid_view_KeyEvent_ = JNIEnv.GetMethodID (class_ref, "hasWakeupRes", "(Landroid/view/KeyEvent;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return JNIEnv.CallBooleanMethod (Handle, id_hasWakeupRes_Landroid_view_KeyEvent_, __args);
		}
		
		static Delegate cb_hijackingKey_Landroid_view_KeyEvent_Z;
		IntPtr id_hijackingKey_Landroid_view_KeyEvent_Z;
#pragma warning disable 0169
		static Delegate GetHijackingKey_Landroid_view_KeyEvent_ZHandler ()
		{
			if (cb_hijackingKey_Landroid_view_KeyEvent_Z == null)
				cb_hijackingKey_Landroid_view_KeyEvent_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_HijackingKey_Landroid_view_KeyEvent_Z);
			return cb_hijackingKey_Landroid_view_KeyEvent_Z;
		}
		/// <summary>
		/// Converts only the KeyEvent. The bool flag arrives as a primitive and is forwarded
		/// together with it to the managed HijackingKey.
		/// </summary>
		static bool n_HijackingKey_Landroid_view_KeyEvent_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.HijackingKey (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Both arguments go into a two-slot JValue array in the order of the Java signature
		/// (Landroid/view/KeyEvent;Z). Swapping the slots would pass the values to the wrong
		/// parameters.
		/// </summary>
		public unsafe bool HijackingKey (global::Android.Views.KeyEvent p0, bool p1)
		{
			if (id_hijackingKey_Landroid_view_KeyEvent_Z == IntPtr.Zero)
				id_hijackingKey_Landroid_view_KeyEvent_Z = JNIEnv.GetMethodID (class_ref, "hijackingKey", "(Landroid/view/KeyEvent;Z)Z");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			return JNIEnv.CallBooleanMethod (Handle, id_hijackingKey_Landroid_view_KeyEvent_Z, __args);
		}
		
		static Delegate cb_isWakeupRes_I;
		IntPtr id_isWakeupRes_I;
#pragma warning disable 0169
		static Delegate GetIsWakeupRes_IHandler ()
		{
			if (cb_isWakeupRes_I == null)
				cb_isWakeupRes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsWakeupRes_I);
			return cb_isWakeupRes_I;
		}
		/// <summary>
		/// Forwards the int argument and the boolean result of isWakeupRes unchanged.
		/// </summary>
		static bool n_IsWakeupRes_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsWakeupRes (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes one int and returns the Java boolean. No references need cleanup.
		/// </summary>
		public unsafe bool IsWakeupRes (int p0)
		{
			if (id_isWakeupRes_I == IntPtr.Zero)
				id_isWakeupRes_I = JNIEnv.GetMethodID (class_ref, "isWakeupRes", "(I)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_isWakeupRes_I, __args);
		}
		
		static Delegate cb_performKeyPressFeedback_Landroid_view_KeyEvent_;
		IntPtr id_performKeyPressFeedback_Landroid_view_KeyEvent_;
#pragma warning disable 0169
		static Delegate GetPerformKeyPressFeedback_Landroid_view_KeyEvent_Handler ()
		{
			if (cb_performKeyPressFeedback_Landroid_view_KeyEvent_ == null)
				cb_performKeyPressFeedback_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PerformKeyPressFeedback_Landroid_view_KeyEvent_);
			return cb_performKeyPressFeedback_Landroid_view_KeyEvent_;
		}
		/// <summary>
		/// Wraps the KeyEvent and calls the managed PerformKeyPressFeedback. Nothing is returned to
		/// Java.
		/// </summary>
		static void n_PerformKeyPressFeedback_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PerformKeyPressFeedback (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// A void call with one object argument. The KeyEvent's existing handle is used, so nothing
		/// is deleted afterwards.
		/// </summary>
		public unsafe void PerformKeyPressFeedback (global::Android.Views.KeyEvent p0)
		{
			if (id_performKeyPressFeedback_Landroid_view_KeyEvent_ == IntPtr.Zero)
				id_performKeyPressFeedback_Landroid_view_KeyEvent_ = JNIEnv.GetMethodID (class_ref, "performKeyPressFeedback", "(Landroid/view/KeyEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_performKeyPressFeedback_Landroid_view_KeyEvent_, __args);
		}
		
		static Delegate cb_removeKCMapFile;
		IntPtr id_removeKCMapFile;
#pragma warning disable 0169
		static Delegate GetRemoveKCMapFileHandler ()
		{
			if (cb_removeKCMapFile == null)
				cb_removeKCMapFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_RemoveKCMapFile);
			return cb_removeKCMapFile;
		}
		/// <summary>
		/// Forwards the no-argument removeKCMapFile call from Java and returns its boolean result.
		/// </summary>
		static bool n_RemoveKCMapFile (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RemoveKCMapFile ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls removeKCMapFile with no arguments and returns its boolean result.
		/// </summary>
		public unsafe bool RemoveKCMapFile ()
		{
			if (id_removeKCMapFile == IntPtr.Zero)
				id_removeKCMapFile = JNIEnv.GetMethodID (class_ref, "removeKCMapFile", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_removeKCMapFile);
		}
		
		static Delegate cb_setAllHiJackData_arrayLdevice_common_HiJackData_;
		IntPtr id_setAllHiJackData_arrayLdevice_common_HiJackData_;
#pragma warning disable 0169
		static Delegate GetSetAllHiJackData_arrayLdevice_common_HiJackData_Handler ()
		{
			if (cb_setAllHiJackData_arrayLdevice_common_HiJackData_ == null)
				cb_setAllHiJackData_arrayLdevice_common_HiJackData_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SetAllHiJackData_arrayLdevice_common_HiJackData_);
			return cb_setAllHiJackData_arrayLdevice_common_HiJackData_;
		}
		/// <summary>
		/// Copies the Java HiJackData array into a managed array. After the managed
		/// SetAllHiJackData returns, it copies the managed elements back into the Java array, so
		/// element replacements reach the caller. A null array skips the copy-back.
		/// </summary>
		static int n_SetAllHiJackData_arrayLdevice_common_HiJackData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Device.Common.HiJackData[] p0 = (global::Device.Common.HiJackData[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Device.Common.HiJackData));
			var __ret = __this.SetAllHiJackData (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// p0 is copied into a new Java array for the call. Afterwards the Java array is copied
		/// back into p0, so elements the Java side replaced show up in the caller's array, and then
		/// the local reference is freed. For a null p0 the copy-back and the delete are skipped.
		/// The int result is returned unchanged.
		/// </summary>
		public unsafe int SetAllHiJackData (global::Device.Common.HiJackData[] p0)
		{
			if (id_setAllHiJackData_arrayLdevice_common_HiJackData_ == IntPtr.Zero)
				id_setAllHiJackData_arrayLdevice_common_HiJackData_ = JNIEnv.GetMethodID (class_ref, "setAllHiJackData", "([Ldevice/common/HiJackData;)I");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			int __ret = JNIEnv.CallIntMethod (Handle, id_setAllHiJackData_arrayLdevice_common_HiJackData_, __args);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}
		
		static Delegate cb_setDirectInputStyle_Z;
		IntPtr id_setDirectInputStyle_Z;
#pragma warning disable 0169
		static Delegate GetSetDirectInputStyle_ZHandler ()
		{
			if (cb_setDirectInputStyle_Z == null)
				cb_setDirectInputStyle_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetDirectInputStyle_Z);
			return cb_setDirectInputStyle_Z;
		}
		/// <summary>
		/// Forwards a primitive bool in both directions between Java and the managed
		/// SetDirectInputStyle.
		/// </summary>
		static bool n_SetDirectInputStyle_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetDirectInputStyle (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature (Z)Z both takes and returns a boolean. The argument goes into a single
		/// JValue slot.
		/// </summary>
		public unsafe bool SetDirectInputStyle (bool p0)
		{
			if (id_setDirectInputStyle_Z == IntPtr.Zero)
				id_setDirectInputStyle_Z = JNIEnv.GetMethodID (class_ref, "setDirectInputStyle", "(Z)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_setDirectInputStyle_Z, __args);
		}
		
		static Delegate cb_setFixedNumberMode_Z;
		IntPtr id_setFixedNumberMode_Z;
#pragma warning disable 0169
		static Delegate GetSetFixedNumberMode_ZHandler ()
		{
			if (cb_setFixedNumberMode_Z == null)
				cb_setFixedNumberMode_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetFixedNumberMode_Z);
			return cb_setFixedNumberMode_Z;
		}
		/// <summary>
		/// Forwards Java's setFixedNumberMode call and its boolean result to the managed peer.
		/// </summary>
		static bool n_SetFixedNumberMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetFixedNumberMode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same shape as SetDirectInputStyle: one boolean in, one boolean out, no references
		/// created.
		/// </summary>
		public unsafe bool SetFixedNumberMode (bool p0)
		{
			if (id_setFixedNumberMode_Z == IntPtr.Zero)
				id_setFixedNumberMode_Z = JNIEnv.GetMethodID (class_ref, "setFixedNumberMode", "(Z)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_setFixedNumberMode_Z, __args);
		}
		
		static Delegate cb_setKeyControlMode_Z;
		IntPtr id_setKeyControlMode_Z;
#pragma warning disable 0169
		static Delegate GetSetKeyControlMode_ZHandler ()
		{
			if (cb_setKeyControlMode_Z == null)
				cb_setKeyControlMode_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetKeyControlMode_Z);
			return cb_setKeyControlMode_Z;
		}
		/// <summary>
		/// Forwards setKeyControlMode from Java with its primitive flag.
		/// </summary>
		static bool n_SetKeyControlMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetKeyControlMode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the flag to setKeyControlMode and returns the Java boolean result.
		/// </summary>
		public unsafe bool SetKeyControlMode (bool p0)
		{
			if (id_setKeyControlMode_Z == IntPtr.Zero)
				id_setKeyControlMode_Z = JNIEnv.GetMethodID (class_ref, "setKeyControlMode", "(Z)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_setKeyControlMode_Z, __args);
		}
		
		static Delegate cb_setWakeupRes_IZ;
		IntPtr id_setWakeupRes_IZ;
#pragma warning disable 0169
		static Delegate GetSetWakeupRes_IZHandler ()
		{
			if (cb_setWakeupRes_IZ == null)
				cb_setWakeupRes_IZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool, bool>) n_SetWakeupRes_IZ);
			return cb_setWakeupRes_IZ;
		}
		/// <summary>
		/// Both the int and the bool arrive as primitives and are passed in the same order to the
		/// managed SetWakeupRes.
		/// </summary>
		static bool n_SetWakeupRes_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetWakeupRes (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// The JValue slots follow the signature (IZ)Z: the int goes in slot 0 and the bool in slot
		/// 1.
		/// </summary>
		public unsafe bool SetWakeupRes (int p0, bool p1)
		{
			if (id_setWakeupRes_IZ == IntPtr.Zero)
				id_setWakeupRes_IZ = JNIEnv.GetMethodID (class_ref, "setWakeupRes", "(IZ)Z");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return JNIEnv.CallBooleanMethod (Handle, id_setWakeupRes_IZ, __args);
		}
		
		static Delegate cb_updateMetaState_Landroid_view_KeyEvent_Z;
		IntPtr id_updateMetaState_Landroid_view_KeyEvent_Z;
#pragma warning disable 0169
		static Delegate GetUpdateMetaState_Landroid_view_KeyEvent_ZHandler ()
		{
			if (cb_updateMetaState_Landroid_view_KeyEvent_Z == null)
				cb_updateMetaState_Landroid_view_KeyEvent_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_UpdateMetaState_Landroid_view_KeyEvent_Z);
			return cb_updateMetaState_Landroid_view_KeyEvent_Z;
		}
		/// <summary>
		/// Wraps the KeyEvent without ownership and forwards it with the bool flag to the managed
		/// UpdateMetaState.
		/// </summary>
		static void n_UpdateMetaState_Landroid_view_KeyEvent_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UpdateMetaState (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the KeyEvent handle, or zero, plus the flag, in the order of
		/// (Landroid/view/KeyEvent;Z)V. The void call needs no cleanup.
		/// </summary>
		public unsafe void UpdateMetaState (global::Android.Views.KeyEvent p0, bool p1)
		{
			if (id_updateMetaState_Landroid_view_KeyEvent_Z == IntPtr.Zero)
				id_updateMetaState_Landroid_view_KeyEvent_Z = JNIEnv.GetMethodID (class_ref, "updateMetaState", "(Landroid/view/KeyEvent;Z)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_updateMetaState_Landroid_view_KeyEvent_Z, __args);
		}
		
		static Delegate cb_useUnifiedKeycode_Z;
		IntPtr id_useUnifiedKeycode_Z;
#pragma warning disable 0169
		static Delegate GetUseUnifiedKeycode_ZHandler ()
		{
			if (cb_useUnifiedKeycode_Z == null)
				cb_useUnifiedKeycode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_UseUnifiedKeycode_Z);
			return cb_useUnifiedKeycode_Z;
		}
		/// <summary>
		/// Forwards the primitive flag to the managed UseUnifiedKeycode. Nothing is returned.
		/// </summary>
		static void n_UseUnifiedKeycode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UseUnifiedKeycode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// One boolean argument and a void call, so there is no result and nothing to free.
		/// </summary>
		public unsafe void UseUnifiedKeycode (bool p0)
		{
			if (id_useUnifiedKeycode_Z == IntPtr.Zero)
				id_useUnifiedKeycode_Z = JNIEnv.GetMethodID (class_ref, "useUnifiedKeycode", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_useUnifiedKeycode_Z, __args);
		}
		
		static Delegate cb_asBinder;
		IntPtr id_asBinder;
#pragma warning disable 0169
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsBinder);
			return cb_asBinder;
		}
		/// <summary>
		/// ToLocalJniHandle makes a local reference to the Java object behind the managed IBinder,
		/// which is returned to the Java caller.
		/// </summary>
		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			global::Device.Common.IHiJackService __this = global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The returned local reference is handed to GetObject with TransferLocalRef, which gets or
		/// makes the managed IBinder wrapper and takes ownership of that reference.
		/// </summary>
		public unsafe global::Android.OS.IBinder AsBinder ()
		{
			if (id_asBinder == IntPtr.Zero)
				id_asBinder = JNIEnv.GetMethodID (class_ref, "asBinder", "()Landroid/os/IBinder;");
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (JNIEnv.CallObjectMethod  (Handle, id_asBinder), JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Shared description of the Java interface type and this managed class. java_class_ref,
		/// ThresholdType and JniPeerMembers all read from it, and being static readonly it is
		/// created once for the type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("device/common/IHiJackService", typeof (IHiJackServiceInvoker));

		/// <summary>
		/// Gives the base type the shared members object, so its JNI lookups resolve against
		/// device/common/IHiJackService.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
	}
}
