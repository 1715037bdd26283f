/*
 * Wraps an existing Java object of the `device/common/IHiJackService$Stub` class so that managed
 * code can call its abstract methods through JNI. Every property getter and method override
 * resolves its Java method through `_members`, using an id made of the Java name plus its JNI
 * signature, and then invokes it on this instance. Managed strings and arrays are turned into Java
 * local references before the call and released in a `finally` block. Array arguments are copied
 * back into the caller's managed array after the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Device.Common {

	// Metadata.xml XPath class reference: path="/api/package[@name='device.common']/interface[@name='IHiJackService.Stub']"
	[global::Android.Runtime.Register ("device/common/IHiJackService$Stub", DoNotGenerateAcw=true)]
	internal class HiJackServiceStubInvoker : HiJackServiceStub {
		/// <summary>
		/// Ties the Java class name `device/common/IHiJackService$Stub` to this managed type. Every
		/// call below looks up its Java method here using a "name.signature" id, so that id must
		/// match the Java declaration exactly or the lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("device/common/IHiJackService$Stub", typeof (HiJackServiceStubInvoker));

		/// <summary>
		/// Hands the base class this type's peer members, so that instance-method lookups target
		/// the stub class rather than a base Java type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports to the base class the managed type that `_members` was built for, which is this
		/// invoker.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Takes over an existing Java object handle instead of creating a new Java object;
		/// `transfer` tells the base class how ownership of that handle passes in.
		/// </summary>
		public HiJackServiceStubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}


		public override unsafe string CurrentKCMapFile {
			[global::Android.Runtime.Register ("getCurrentKCMapFile", "()Ljava/lang/String;", "GetGetCurrentKCMapFileHandler")]
			get {
				// The id pairs the Java getter name with its signature: no arguments, returning
				// `java.lang.String`.
				const string __id = "getCurrentKCMapFile.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The Java string arrives as a local reference; `TransferLocalRef` lets
				// `GetString` take ownership of it and release it once the text is converted.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public override unsafe bool IsDirectInputStyle {
			[global::Android.Runtime.Register ("isDirectInputStyle", "()Z", "GetIsDirectInputStyleHandler")]
			get {
				const string __id = "isDirectInputStyle.()Z";
				// A Java `boolean` (Z) result comes back directly as a C# `bool`, so no reference
				// has to be freed.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		public override unsafe bool IsFinishedHandle {
			[global::Android.Runtime.Register ("isFinishedHandle", "()Z", "GetIsFinishedHandleHandler")]
			get {
				const string __id = "isFinishedHandle.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		public override unsafe bool IsKeyControlMode {
			[global::Android.Runtime.Register ("isKeyControlMode", "()Z", "GetIsKeyControlModeHandler")]
			get {
				const string __id = "isKeyControlMode.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		public override unsafe bool IsUsingUnifiedKeycode {
			[global::Android.Runtime.Register ("isUsingUnifiedKeycode", "()Z", "GetIsUsingUnifiedKeycodeHandler")]
			get {
				const string __id = "isUsingUnifiedKeycode.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		public override unsafe int TestMode {
			[global::Android.Runtime.Register ("getTestMode", "()I", "GetGetTestModeHandler")]
			get {
				const string __id = "getTestMode.()I";
				// The Java `int` (I) result maps directly to a C# `int`, with no conversion or
				// cleanup.
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		[global::Android.Runtime.Register ("broadcastKey", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/KeyEvent;)V", "GetBroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_Handler")]
		public override unsafe void BroadcastKey (string p0, string p1, global::Android.Views.KeyEvent p2)
		{
			const string __id = "broadcastKey.(Ljava/lang/String;Ljava/lang/String;Landroid/view/KeyEvent;)V";
			// Both Java strings are created before the `try` block, so the `finally` block can
			// delete the two local references whether the call returns normally or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Arguments go in a stack buffer in the order the signature declares them; here
				// that is three slots, for String, String and KeyEvent.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// A null KeyEvent is sent as a null Java reference. Otherwise the wrapper's
				// existing handle is passed, which creates no new local reference that would need
				// releasing.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[global::Android.Runtime.Register ("changeKCMapFile", "(Ljava/lang/String;[B)I", "GetChangeKCMapFile_Ljava_lang_String_arrayBHandler")]
		public override unsafe int ChangeKCMapFile (string p0, byte[] p1)
		{
			const string __id = "changeKCMapFile.(Ljava/lang/String;[B)I";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The managed byte array is copied into a new Java byte array that the Java method
			// receives.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// When a non-null array was passed, its contents are copied back from the Java
				// array after the call. Any bytes the Java side changed therefore show up in the
				// caller's `p1`, and only then is the local reference deleted.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		[global::Android.Runtime.Register ("changeKCMapFileToDefault", "()Z", "GetChangeKCMapFileToDefaultHandler")]
		public override unsafe bool ChangeKCMapFileToDefault ()
		{
			const string __id = "changeKCMapFileToDefault.()Z";
			// Neither this method nor the other argument-free methods pass an argument buffer;
			// they pass null to the invoke call.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		[global::Android.Runtime.Register ("changeTrayIcon", "(Landroid/view/KeyEvent;)V", "GetChangeTrayIcon_Landroid_view_KeyEvent_Handler")]
		public override unsafe void ChangeTrayIcon (global::Android.Views.KeyEvent p0)
		{
			const string __id = "changeTrayIcon.(Landroid/view/KeyEvent;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The single KeyEvent argument uses the same null-to-zero-handle rule as the other
			// KeyEvent parameters.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("getAllHiJackData", "()[Ldevice/common/HiJackData;", "GetGetAllHiJackDataHandler")]
		public override unsafe global::Device.Common.HiJackData[] GetAllHiJackData ()
		{
			const string __id = "getAllHiJackData.()[Ldevice/common/HiJackData;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The Java object array is converted element by element into managed `HiJackData`
			// wrappers, and the local reference to the array is released as part of the transfer.
			return (global::Device.Common.HiJackData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Device.Common.HiJackData));
		}

		[global::Android.Runtime.Register ("getHijackingKeys", "()[Ldevice/common/HijackingKeys;", "GetGetHijackingKeysHandler")]
		public override unsafe global::Device.Common.HijackingKeys[] GetHijackingKeys ()
		{
			const string __id = "getHijackingKeys.()[Ldevice/common/HijackingKeys;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// This method follows the same conversion as `GetAllHiJackData`, but produces
			// `HijackingKeys` elements.
			return (global::Device.Common.HijackingKeys[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Device.Common.HijackingKeys));
		}

		[global::Android.Runtime.Register ("hasHardwareKey", "(I)Z", "GetHasHardwareKey_IHandler")]
		public override unsafe bool HasHardwareKey (int p0)
		{
			const string __id = "hasHardwareKey.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int argument is passed by value in a single slot that matches the `(I)`
			// signature.
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("hasWakeupRes", "(Landroid/view/KeyEvent;)Z", "GetHasWakeupRes_Landroid_view_KeyEvent_Handler")]
		public override unsafe bool HasWakeupRes (global::Android.Views.KeyEvent p0)
		{
			const string __id = "hasWakeupRes.(Landroid/view/KeyEvent;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("hijackingKey", "(Landroid/view/KeyEvent;Z)Z", "GetHijackingKey_Landroid_view_KeyEvent_ZHandler")]
		public override unsafe bool HijackingKey (global::Android.Views.KeyEvent p0, bool p1)
		{
			const string __id = "hijackingKey.(Landroid/view/KeyEvent;Z)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Slot order follows `(Landroid/view/KeyEvent;Z)`, so the event comes first and the
			// flag second; swapping them would not match the signature.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("isWakeupRes", "(I)Z", "GetIsWakeupRes_IHandler")]
		public override unsafe bool IsWakeupRes (int p0)
		{
			const string __id = "isWakeupRes.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("performKeyPressFeedback", "(Landroid/view/KeyEvent;)V", "GetPerformKeyPressFeedback_Landroid_view_KeyEvent_Handler")]
		public override unsafe void PerformKeyPressFeedback (global::Android.Views.KeyEvent p0)
		{
			const string __id = "performKeyPressFeedback.(Landroid/view/KeyEvent;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("removeKCMapFile", "()Z", "GetRemoveKCMapFileHandler")]
		public override unsafe bool RemoveKCMapFile ()
		{
			const string __id = "removeKCMapFile.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		[global::Android.Runtime.Register ("setAllHiJackData", "([Ldevice/common/HiJackData;)I", "GetSetAllHiJackData_arrayLdevice_common_HiJackData_Handler")]
		public override unsafe int SetAllHiJackData (global::Device.Common.HiJackData[] p0)
		{
			const string __id = "setAllHiJackData.([Ldevice/common/HiJackData;)I";
			// The managed `HiJackData` array is turned into a Java object array holding the
			// elements' Java handles.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Like `ChangeKCMapFile`, this copies the Java array's elements back into `p0`
				// after the call, so element replacements made by the Java method reach the
				// caller. The copy runs only for a non-null array.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		[global::Android.Runtime.Register ("setDirectInputStyle", "(Z)Z", "GetSetDirectInputStyle_ZHandler")]
		public override unsafe bool SetDirectInputStyle (bool p0)
		{
			const string __id = "setDirectInputStyle.(Z)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The requested boolean state is passed to Java, and the Java method's boolean result
			// is returned unchanged.
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("setFixedNumberMode", "(Z)Z", "GetSetFixedNumberMode_ZHandler")]
		public override unsafe bool SetFixedNumberMode (bool p0)
		{
			const string __id = "setFixedNumberMode.(Z)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("setKeyControlMode", "(Z)Z", "GetSetKeyControlMode_ZHandler")]
		public override unsafe bool SetKeyControlMode (bool p0)
		{
			const string __id = "setKeyControlMode.(Z)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("setWakeupRes", "(IZ)Z", "GetSetWakeupRes_IZHandler")]
		public override unsafe bool SetWakeupRes (int p0, bool p1)
		{
			const string __id = "setWakeupRes.(IZ)Z";
			// Two slots are used here, the int first and the flag second, matching the `(IZ)`
			// signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("updateMetaState", "(Landroid/view/KeyEvent;Z)V", "GetUpdateMetaState_Landroid_view_KeyEvent_ZHandler")]
		public override unsafe void UpdateMetaState (global::Android.Views.KeyEvent p0, bool p1)
		{
			const string __id = "updateMetaState.(Landroid/view/KeyEvent;Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null KeyEvent becomes a zero handle, and the boolean follows it as the second
			// argument of `(Landroid/view/KeyEvent;Z)`.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		[global::Android.Runtime.Register ("useUnifiedKeycode", "(Z)V", "GetUseUnifiedKeycode_ZHandler")]
		public override unsafe void UseUnifiedKeycode (bool p0)
		{
			const string __id = "useUnifiedKeycode.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The flag is the only argument. The Java method returns void, so nothing comes back
			// to the caller.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}
	}
}
