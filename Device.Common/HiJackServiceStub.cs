/*
 * Binds the Java class device/common/IHiJackService$Stub and its nested Proxy to .NET, so managed
 * code can both implement and call the IHiJackService interface across JNI. For each Java method,
 * a static Get...Handler lazily builds a delegate around an n_ callback, and the handler's name is
 * written into the Register attribute. When Java calls that method, the callback turns the JNI
 * handles into managed objects, runs the managed member and converts the result back for Java.
 * Calls in the other direction go through the static _members table, which finds the Java method
 * by name and signature and invokes it on this object's handle. HiJackServiceStub leaves the
 * service operations abstract for a subclass, while Proxy implements each one by calling the Java
 * object it wraps.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Interop;
using Java.Lang;

namespace Device.Common
{
	/// <summary>
	/// Register ties this type to the Java class it names, and DoNotGenerateAcw means no Java
	/// wrapper class is emitted for it, so that Java class must already be present in the app.
	/// Deriving from Binder while implementing IHiJackService lets one object be both the binder
	/// and the service implementation.
	/// </summary>
	[global::Android.Runtime.Register("device/common/IHiJackService$Stub", DoNotGenerateAcw=true)]
	public abstract class HiJackServiceStub : global::Android.OS.Binder, IHiJackService
	{
		/// <summary>
		/// Raw JNI handle of the Java Stub class, read from the static _members table that holds
		/// it; callers only borrow it and should not delete it.
		/// </summary>
		internal static IntPtr class_ref
		{
			get
			{
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning _members makes the Java.Lang.Object machinery resolve method IDs against the
		/// Stub class rather than against the Binder base class.
		/// </summary>
		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this binding
		/// stands for, so the runtime can tell a direct instance from a managed subclass when it
		/// decides how to dispatch a call.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists; transfer decides whether this
		/// wrapper takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected HiJackServiceStub(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		
		/// <summary>
		/// Creates the Java peer for a new managed instance. The base call starts with no handle,
		/// and if the runtime has already attached one, for example because Java built the object
		/// first and is now activating its managed side, the early return stops a second Java
		/// object from being made.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe HiJackServiceStub() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			
			// GetType() is the runtime type, so a subclass has its own Java class looked up
			// instead of the Stub class, and "()V" selects the Java no-argument constructor.
			var __id = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			// The handle is attached before the Java constructor runs, so a callback made during
			// construction can already find this managed object; TransferLocalRef hands the new
			// local reference to this object to own.
			SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the allocated object, which completes the Start,
			// SetHandle, Finish sequence; in any other order the handle would be unset during
			// construction or the object would never be constructed.
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}
		
		/// <summary>
		/// Lazily builds and caches the delegate that the asBinder Register attribute names, for
		/// the runtime to bind the Java method to. Every Get...Handler in this file follows the
		/// same pattern with its own static cache field, so each delegate is normally created once
		/// and then reused.
		/// </summary>
		static Delegate GetAsBinderHandler()
		{
			if (cb_asBinder == null)
				cb_asBinder = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_AsBinder);
			return cb_asBinder;
		}

		/// <summary>
		/// Entry point when Java calls asBinder on the peer. GetObject with DoNotTransfer finds or
		/// wraps the managed object without taking over Java's reference, and the result goes back
		/// as a fresh local reference that Java owns after the call.
		/// </summary>
		static IntPtr n_AsBinder(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.AsBinder());
		}
		
		/// <summary>
		/// Default implementation: calls the Java asBinder through _members and wraps the returned
		/// local reference, taking ownership of it so it is released with the wrapper.
		/// </summary>
		[global::Android.Runtime.Register("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
		public virtual unsafe IBinder AsBinder()
		{
			return global::Java.Lang.Object.GetObject<Android.OS.IBinder>(_members.InstanceMethods.InvokeVirtualObjectMethod("asBinder.()Landroid/os/IBinder;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		/// <summary>
		/// Static helper that views any IBinder as an IHiJackService by calling the Java static
		/// asInterface method; the work of choosing what to return happens on the Java side.
		/// </summary>
		[global::Android.Runtime.Register("asInterface", "(Landroid/os/IBinder;)Ldevice/common/IHiJackService;", "")]
		public static unsafe global::Device.Common.IHiJackService AsInterface(global::Android.OS.IBinder p0)
		{
			// The id joins the Java method name and its JNI signature, and _members uses this pair
			// to look up the static method.
			const string __id = "asInterface.(Landroid/os/IBinder;)Ldevice/common/IHiJackService;";
			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			// A null binder is sent to Java as a zero handle; otherwise the binder's existing
			// handle is passed as is, so no reference is created here and none needs freeing.
			__args [0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
			// Wraps the returned object as IHiJackService and takes over its local reference; a
			// zero handle from Java comes back as null.
			return global::Java.Lang.Object.GetObject<global::Device.Common.IHiJackService>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Handler for onTransact, the Binder dispatch method. Unlike the service operations, it
		/// has a working default below, so a subclass may override OnTransact or leave the Java
		/// behaviour in place.
		/// </summary>
		static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler()
		{
			if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null)
				cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, int, bool>)n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
			return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
		}
		
		/// <summary>
		/// Unpacks a transaction as Binder.onTransact defines it: p0 is the transaction code, p1
		/// the incoming data parcel, p2 the reply parcel and p3 the flags. Both parcels are wrapped
		/// with DoNotTransfer because Java still owns them during and after the call.
		/// </summary>
		static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I(IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, int p3)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Parcel p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel>(native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Parcel p2 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel>(native_p2, JniHandleOwnership.DoNotTransfer);
			return __this.OnTransact(p0, p1, p2, p3);
		}
		
		/// <summary>
		/// Unless overridden, forwards the call to the Java onTransact through _members. Parcels
		/// travel by their existing handles and nulls as zero handles, and the boolean result tells
		/// Binder whether the code was handled.
		/// </summary>
		[global::Android.Runtime.Register("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe bool OnTransact(int p0, global::Android.OS.Parcel p1, global::Android.OS.Parcel p2, int p3)
		{
			const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";
			// stackalloc keeps the four JNI argument slots on the stack, which is why this method
			// is marked unsafe; they are only valid until the method returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue[4];
			__args [0] = new JniArgumentValue(p0);
			__args [1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JniArgumentValue(p3);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
		}
		
		static Delegate GetBroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_Handler()
		{
			if (cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ == null)
				cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_BroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_);
			return cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_;
		}
		
		/// <summary>
		/// Java-to-managed bridge for broadcastKey: both Java strings are copied into .NET strings,
		/// with a null Java string giving null, and the KeyEvent is wrapped without taking its
		/// reference before the abstract member runs.
		/// </summary>
		static void n_BroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p2 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent>(native_p2, JniHandleOwnership.DoNotTransfer);
			__this.BroadcastKey(p0, p1, p2);
		}
		
		/// <summary>
		/// Abstract: a subclass supplies what runs when Java calls broadcastKey(String, String,
		/// KeyEvent); the Register attribute links that Java name and signature to the handler
		/// above, so renaming either side breaks the link.
		/// </summary>
		[global::Android.Runtime.Register("broadcastKey", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/KeyEvent;)V", "GetBroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_Handler")]
		public abstract void BroadcastKey(string p0, string p1, global::Android.Views.KeyEvent p2);

		static Delegate GetChangeKCMapFile_Ljava_lang_String_arrayBHandler()
		{
			if (cb_changeKCMapFile_Ljava_lang_String_arrayB == null)
				cb_changeKCMapFile_Ljava_lang_String_arrayB = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, int>)n_ChangeKCMapFile_Ljava_lang_String_arrayB);
			return cb_changeKCMapFile_Ljava_lang_String_arrayB;
		}
		
		/// <summary>
		/// The Java byte array is copied into a new managed array, so edits made by ChangeKCMapFile
		/// would otherwise stay on the .NET side; the copy-back after the call writes them into the
		/// caller's Java array.
		/// </summary>
		static int n_ChangeKCMapFile_Ljava_lang_String_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = (byte[]) JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(byte));
			int __ret = __this.ChangeKCMapFile(p0, p1);
			// When Java passes null, GetArray yields null and the copy-back is skipped. For a
			// three-byte array {1,2,3} whose first byte the implementation sets to 9, Java sees
			// {9,2,3} on return.
			if (p1 != null)
				JNIEnv.CopyArray(p1, native_p1);
			return __ret;
		}
		
		/// <summary>
		/// Abstract: the bridge above treats p1 as an in-out buffer, so changes to its elements
		/// reach the Java caller, and the int result is returned to Java unchanged.
		/// </summary>
		[global::Android.Runtime.Register("changeKCMapFile", "(Ljava/lang/String;[B)I", "GetChangeKCMapFile_Ljava_lang_String_arrayBHandler")]
		public abstract int ChangeKCMapFile(string p0, byte[] p1);
		
		static Delegate GetChangeKCMapFileToDefaultHandler()
		{
			if (cb_changeKCMapFileToDefault == null)
				cb_changeKCMapFileToDefault = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_ChangeKCMapFileToDefault);
			return cb_changeKCMapFileToDefault;
		}
		
		/// <summary>
		/// Takes no arguments from Java, so the only marshalling is finding the managed object and
		/// returning its bool.
		/// </summary>
		static bool n_ChangeKCMapFileToDefault(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ChangeKCMapFileToDefault();
		}
		
		/// <summary>
		/// Abstract: runs when Java calls changeKCMapFileToDefault() and returns its boolean result
		/// straight to Java.
		/// </summary>
		[global::Android.Runtime.Register("changeKCMapFileToDefault", "()Z", "GetChangeKCMapFileToDefaultHandler")]
		public abstract bool ChangeKCMapFileToDefault();
		
		static Delegate GetChangeTrayIcon_Landroid_view_KeyEvent_Handler()
		{
			if (cb_changeTrayIcon_Landroid_view_KeyEvent_ == null)
				cb_changeTrayIcon_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_ChangeTrayIcon_Landroid_view_KeyEvent_);
			return cb_changeTrayIcon_Landroid_view_KeyEvent_;
		}
		
		/// <summary>
		/// Wraps the incoming KeyEvent without taking Java's reference and passes it on; a null
		/// event arrives as null.
		/// </summary>
		static void n_ChangeTrayIcon_Landroid_view_KeyEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ChangeTrayIcon(p0);
		}
		
		/// <summary>
		/// Abstract: receives the KeyEvent from Java's changeTrayIcon and returns nothing.
		/// </summary>
		[global::Android.Runtime.Register("changeTrayIcon", "(Landroid/view/KeyEvent;)V", "GetChangeTrayIcon_Landroid_view_KeyEvent_Handler")]
		public abstract void ChangeTrayIcon(global::Android.Views.KeyEvent p0);
		
		static Delegate GetGetAllHiJackDataHandler()
		{
			if (cb_getAllHiJackData == null)
				cb_getAllHiJackData = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAllHiJackData);
			return cb_getAllHiJackData;
		}
		
		/// <summary>
		/// JNIEnv.NewArray builds a new Java HiJackData array from the managed result and returns
		/// it as a local reference that Java owns; a null managed array becomes a Java null.
		/// </summary>
		static IntPtr n_GetAllHiJackData(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray(__this.GetAllHiJackData());
		}
		
		/// <summary>
		/// Abstract: the returned array is copied into a new Java array, so later changes to the
		/// managed array do not reach Java.
		/// </summary>
		[global::Android.Runtime.Register("getAllHiJackData", "()[Ldevice/common/HiJackData;", "GetGetAllHiJackDataHandler")]
		public abstract global::Device.Common.HiJackData[] GetAllHiJackData();
		
		static Delegate GetGetHijackingKeysHandler()
		{
			if (cb_getHijackingKeys == null)
				cb_getHijackingKeys = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetHijackingKeys);
			return cb_getHijackingKeys;
		}
		
		/// <summary>
		/// Same as n_GetAllHiJackData, for HijackingKeys elements.
		/// </summary>
		static IntPtr n_GetHijackingKeys(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray(__this.GetHijackingKeys());
		}
		
		/// <summary>
		/// Abstract: the result becomes a new Java HijackingKeys array, and null becomes a Java
		/// null.
		/// </summary>
		[global::Android.Runtime.Register("getHijackingKeys", "()[Ldevice/common/HijackingKeys;", "GetGetHijackingKeysHandler")]
		public abstract global::Device.Common.HijackingKeys[] GetHijackingKeys();
		
		static Delegate GetHasHardwareKey_IHandler()
		{
			if (cb_hasHardwareKey_I == null)
				cb_hasHardwareKey_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, bool>)n_HasHardwareKey_I);
			return cb_hasHardwareKey_I;
		}
		
		/// <summary>
		/// The int key code arrives as a JNI primitive, so it passes through without conversion.
		/// </summary>
		static bool n_HasHardwareKey_I(IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasHardwareKey(p0);
		}
		
		/// <summary>
		/// Abstract: answers Java's hasHardwareKey(int) with a boolean.
		/// </summary>
		[global::Android.Runtime.Register("hasHardwareKey", "(I)Z", "GetHasHardwareKey_IHandler")]
		public abstract bool HasHardwareKey(int p0);
		
		static Delegate GetHasWakeupRes_Landroid_view_KeyEvent_Handler()
		{
			if (cb_hasWakeupRes_Landroid_view_KeyEvent_ == null)
				cb_hasWakeupRes_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_HasWakeupRes_Landroid_view_KeyEvent_);
			return cb_hasWakeupRes_Landroid_view_KeyEvent_;
		}
		
		/// <summary>
		/// The KeyEvent is wrapped with DoNotTransfer, so Java keeps ownership of the event.
		/// </summary>
		static bool n_HasWakeupRes_Landroid_view_KeyEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent>(native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.HasWakeupRes(p0);
		}
		
		/// <summary>
		/// Abstract: answers Java's hasWakeupRes(KeyEvent) with a boolean.
		/// </summary>
		[global::Android.Runtime.Register("hasWakeupRes", "(Landroid/view/KeyEvent;)Z", "GetHasWakeupRes_Landroid_view_KeyEvent_Handler")]
		public abstract bool HasWakeupRes(global::Android.Views.KeyEvent p0);
		
		static Delegate GetHijackingKey_Landroid_view_KeyEvent_ZHandler()
		{
			if (cb_hijackingKey_Landroid_view_KeyEvent_Z == null)
				cb_hijackingKey_Landroid_view_KeyEvent_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool, bool>)n_HijackingKey_Landroid_view_KeyEvent_Z);
			return cb_hijackingKey_Landroid_view_KeyEvent_Z;
		}
		
		/// <summary>
		/// Both the wrapped KeyEvent and the primitive boolean p1 go straight to HijackingKey.
		/// </summary>
		static bool n_HijackingKey_Landroid_view_KeyEvent_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent>(native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.HijackingKey(p0, p1);
		}
		
		/// <summary>
		/// Abstract: takes the KeyEvent and a flag from Java's hijackingKey and returns a boolean
		/// to Java.
		/// </summary>
		[global::Android.Runtime.Register("hijackingKey", "(Landroid/view/KeyEvent;Z)Z", "GetHijackingKey_Landroid_view_KeyEvent_ZHandler")]
		public abstract bool HijackingKey(global::Android.Views.KeyEvent p0, bool p1);
		
		static Delegate GetIsWakeupRes_IHandler()
		{
			if (cb_isWakeupRes_I == null)
				cb_isWakeupRes_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, bool>)n_IsWakeupRes_I);
			return cb_isWakeupRes_I;
		}
		
		/// <summary>
		/// Primitive-only bridge: the int argument and the bool result need no conversion.
		/// </summary>
		static bool n_IsWakeupRes_I(IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsWakeupRes(p0);
		}
		
		/// <summary>
		/// Abstract: answers Java's isWakeupRes(int); compare SetWakeupRes, which takes the same
		/// int with a bool.
		/// </summary>
		[global::Android.Runtime.Register("isWakeupRes", "(I)Z", "GetIsWakeupRes_IHandler")]
		public abstract bool IsWakeupRes(int p0);
		
		static Delegate GetPerformKeyPressFeedback_Landroid_view_KeyEvent_Handler()
		{
			if (cb_performKeyPressFeedback_Landroid_view_KeyEvent_ == null)
				cb_performKeyPressFeedback_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_PerformKeyPressFeedback_Landroid_view_KeyEvent_);
			return cb_performKeyPressFeedback_Landroid_view_KeyEvent_;
		}
		
		/// <summary>
		/// Wraps the KeyEvent without taking its reference and calls the managed implementation;
		/// nothing is returned to Java.
		/// </summary>
		static void n_PerformKeyPressFeedback_Landroid_view_KeyEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PerformKeyPressFeedback(p0);
		}
		
		/// <summary>
		/// Abstract: runs when Java calls performKeyPressFeedback(KeyEvent).
		/// </summary>
		[global::Android.Runtime.Register("performKeyPressFeedback", "(Landroid/view/KeyEvent;)V", "GetPerformKeyPressFeedback_Landroid_view_KeyEvent_Handler")]
		public abstract void PerformKeyPressFeedback(global::Android.Views.KeyEvent p0);
		
		static Delegate GetRemoveKCMapFileHandler()
		{
			if (cb_removeKCMapFile == null)
				cb_removeKCMapFile = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_RemoveKCMapFile);
			return cb_removeKCMapFile;
		}
		
		/// <summary>
		/// No arguments, so only the managed lookup and the bool result are marshalled.
		/// </summary>
		static bool n_RemoveKCMapFile(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RemoveKCMapFile();
		}
		
		/// <summary>
		/// Abstract: answers Java's removeKCMapFile() with a boolean.
		/// </summary>
		[global::Android.Runtime.Register("removeKCMapFile", "()Z", "GetRemoveKCMapFileHandler")]
		public abstract bool RemoveKCMapFile();
		
		static Delegate GetSetAllHiJackData_arrayLdevice_common_HiJackData_Handler()
		{
			if (cb_setAllHiJackData_arrayLdevice_common_HiJackData_ == null)
				cb_setAllHiJackData_arrayLdevice_common_HiJackData_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, int>)n_SetAllHiJackData_arrayLdevice_common_HiJackData_);
			return cb_setAllHiJackData_arrayLdevice_common_HiJackData_;
		}
		
		/// <summary>
		/// The Java HiJackData array becomes a managed array of wrappers, and after the call each
		/// element reference is written back into the Java array, so replacing an element in p0
		/// replaces it for the Java caller; a null array skips the copy-back.
		/// </summary>
		static int n_SetAllHiJackData_arrayLdevice_common_HiJackData_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = (Device.Common.HiJackData[]) JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(Device.Common.HiJackData));
			int __ret = __this.SetAllHiJackData(p0);
			if (p0 != null)
				JNIEnv.CopyArray(p0, native_p0);
			return __ret;
		}
		
		/// <summary>
		/// Abstract: p0 is treated as an in-out array by the bridge above, and the int result goes
		/// back to Java unchanged.
		/// </summary>
		[global::Android.Runtime.Register("setAllHiJackData", "([Ldevice/common/HiJackData;)I", "GetSetAllHiJackData_arrayLdevice_common_HiJackData_Handler")]
		public abstract int SetAllHiJackData(global::Device.Common.HiJackData[] p0);
		
		static Delegate GetSetDirectInputStyle_ZHandler()
		{
			if (cb_setDirectInputStyle_Z == null)
				cb_setDirectInputStyle_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, bool>)n_SetDirectInputStyle_Z);
			return cb_setDirectInputStyle_Z;
		}
		
		/// <summary>
		/// The Java boolean arrives as a .NET bool, and the bool result is returned as is.
		/// </summary>
		static bool n_SetDirectInputStyle_Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetDirectInputStyle(p0);
		}
		
		/// <summary>
		/// Abstract: takes a flag from Java's setDirectInputStyle and returns a boolean;
		/// IsDirectInputStyle is the matching read-only property.
		/// </summary>
		[global::Android.Runtime.Register("setDirectInputStyle", "(Z)Z", "GetSetDirectInputStyle_ZHandler")]
		public abstract bool SetDirectInputStyle(bool p0);
		
		static Delegate GetSetFixedNumberMode_ZHandler()
		{
			if (cb_setFixedNumberMode_Z == null)
				cb_setFixedNumberMode_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, bool>)n_SetFixedNumberMode_Z);
			return cb_setFixedNumberMode_Z;
		}
		
		/// <summary>
		/// Primitive bool in and out, so no conversion or reference handling is needed.
		/// </summary>
		static bool n_SetFixedNumberMode_Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetFixedNumberMode(p0);
		}
		
		/// <summary>
		/// Abstract: takes a flag from Java's setFixedNumberMode and returns a boolean.
		/// </summary>
		[global::Android.Runtime.Register("setFixedNumberMode", "(Z)Z", "GetSetFixedNumberMode_ZHandler")]
		public abstract bool SetFixedNumberMode(bool p0);
		
		static Delegate GetSetKeyControlMode_ZHandler()
		{
			if (cb_setKeyControlMode_Z == null)
				cb_setKeyControlMode_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, bool>)n_SetKeyControlMode_Z);
			return cb_setKeyControlMode_Z;
		}
		
		/// <summary>
		/// Primitive bool in and out, passed straight to the managed implementation.
		/// </summary>
		static bool n_SetKeyControlMode_Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetKeyControlMode(p0);
		}
		
		/// <summary>
		/// Abstract: takes a flag from Java's setKeyControlMode and returns a boolean;
		/// IsKeyControlMode is the matching read-only property.
		/// </summary>
		[global::Android.Runtime.Register("setKeyControlMode", "(Z)Z", "GetSetKeyControlMode_ZHandler")]
		public abstract bool SetKeyControlMode(bool p0);
		
		static Delegate GetSetWakeupRes_IZHandler()
		{
			if (cb_setWakeupRes_IZ == null)
				cb_setWakeupRes_IZ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, bool, bool>)n_SetWakeupRes_IZ);
			return cb_setWakeupRes_IZ;
		}
		
		/// <summary>
		/// An int and a bool arrive as primitives and are passed in the same order.
		/// </summary>
		static bool n_SetWakeupRes_IZ(IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetWakeupRes(p0, p1);
		}
		
		/// <summary>
		/// Abstract: takes an int and a flag from Java's setWakeupRes and returns a boolean;
		/// IsWakeupRes takes the same int.
		/// </summary>
		[global::Android.Runtime.Register("setWakeupRes", "(IZ)Z", "GetSetWakeupRes_IZHandler")]
		public abstract bool SetWakeupRes(int p0, bool p1);
		
		static Delegate GetUpdateMetaState_Landroid_view_KeyEvent_ZHandler()
		{
			if (cb_updateMetaState_Landroid_view_KeyEvent_Z == null)
				cb_updateMetaState_Landroid_view_KeyEvent_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, bool>)n_UpdateMetaState_Landroid_view_KeyEvent_Z);
			return cb_updateMetaState_Landroid_view_KeyEvent_Z;
		}
		
		/// <summary>
		/// Wraps the KeyEvent without taking its reference and passes it with the primitive flag;
		/// nothing is returned.
		/// </summary>
		static void n_UpdateMetaState_Landroid_view_KeyEvent_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UpdateMetaState(p0, p1);
		}
		
		/// <summary>
		/// Abstract: runs when Java calls updateMetaState(KeyEvent, boolean).
		/// </summary>
		[global::Android.Runtime.Register("updateMetaState", "(Landroid/view/KeyEvent;Z)V", "GetUpdateMetaState_Landroid_view_KeyEvent_ZHandler")]
		public abstract void UpdateMetaState(global::Android.Views.KeyEvent p0, bool p1);
		
		static Delegate GetUseUnifiedKeycode_ZHandler()
		{
			if (cb_useUnifiedKeycode_Z == null)
				cb_useUnifiedKeycode_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_UseUnifiedKeycode_Z);
			return cb_useUnifiedKeycode_Z;
		}
		
		/// <summary>
		/// The flag is passed straight through, and nothing is returned to Java.
		/// </summary>
		static void n_UseUnifiedKeycode_Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UseUnifiedKeycode(p0);
		}
		
		/// <summary>
		/// Abstract: runs when Java calls useUnifiedKeycode(boolean); IsUsingUnifiedKeycode is the
		/// matching read-only property.
		/// </summary>
		[global::Android.Runtime.Register("useUnifiedKeycode", "(Z)V", "GetUseUnifiedKeycode_ZHandler")]
		public abstract void UseUnifiedKeycode(bool p0);
		
		static Delegate GetGetCurrentKCMapFileHandler()
		{
			if (cb_getCurrentKCMapFile == null)
				cb_getCurrentKCMapFile = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetCurrentKCMapFile);
			return cb_getCurrentKCMapFile;
		}
		
		/// <summary>
		/// JNIEnv.NewString turns the managed string into a new Java string local reference for
		/// Java to own; a null string becomes a Java null.
		/// </summary>
		static IntPtr n_GetCurrentKCMapFile(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(__this.CurrentKCMapFile);
		}
		
		/// <summary>
		/// Abstract read-only property whose getter answers Java's getCurrentKCMapFile.
		/// </summary>
		public abstract string CurrentKCMapFile
		{
            // Register sits on the get accessor because the Java side is a getter method, not a
            // field.
            [global::Android.Runtime.Register("getCurrentKCMapFile", "()Ljava/lang/String;", "GetGetCurrentKCMapFileHandler")]
            get;
		}
		
		static Delegate GetIsDirectInputStyleHandler()
		{
			if (cb_isDirectInputStyle == null)
				cb_isDirectInputStyle = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsDirectInputStyle);
			return cb_isDirectInputStyle;
		}
		
		/// <summary>
		/// Reads the property on the managed object and returns the bool directly to Java.
		/// </summary>
		static bool n_IsDirectInputStyle(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsDirectInputStyle;
		}
		
		/// <summary>
		/// Abstract read-only property answering Java's isDirectInputStyle().
		/// </summary>
		public abstract bool IsDirectInputStyle
		{
            [global::Android.Runtime.Register("isDirectInputStyle", "()Z", "GetIsDirectInputStyleHandler")]
            get;
		}
		
		static Delegate GetIsFinishedHandleHandler()
		{
			if (cb_isFinishedHandle == null)
				cb_isFinishedHandle = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsFinishedHandle);
			return cb_isFinishedHandle;
		}
		
		/// <summary>
		/// Reads the property and returns the bool directly to Java.
		/// </summary>
		static bool n_IsFinishedHandle(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsFinishedHandle;
		}
		
		/// <summary>
		/// Abstract read-only property answering Java's isFinishedHandle().
		/// </summary>
		public abstract bool IsFinishedHandle
		{
            [global::Android.Runtime.Register("isFinishedHandle", "()Z", "GetIsFinishedHandleHandler")]
            get;
		}
		
		static Delegate GetIsKeyControlModeHandler()
		{
			if (cb_isKeyControlMode == null)
				cb_isKeyControlMode = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsKeyControlMode);
			return cb_isKeyControlMode;
		}
		
		/// <summary>
		/// Reads the property and returns the bool directly to Java.
		/// </summary>
		static bool n_IsKeyControlMode(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsKeyControlMode;
		}
		
		/// <summary>
		/// Abstract read-only property answering Java's isKeyControlMode().
		/// </summary>
		public abstract bool IsKeyControlMode
		{
            [global::Android.Runtime.Register("isKeyControlMode", "()Z", "GetIsKeyControlModeHandler")]
            get;
		}
		
		static Delegate GetIsUsingUnifiedKeycodeHandler()
		{
			if (cb_isUsingUnifiedKeycode == null)
				cb_isUsingUnifiedKeycode = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsUsingUnifiedKeycode);
			return cb_isUsingUnifiedKeycode;
		}
		
		/// <summary>
		/// Reads the property and returns the bool directly to Java.
		/// </summary>
		static bool n_IsUsingUnifiedKeycode(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsUsingUnifiedKeycode;
		}
		
		/// <summary>
		/// Abstract read-only property answering Java's isUsingUnifiedKeycode().
		/// </summary>
		public abstract bool IsUsingUnifiedKeycode
		{
            [global::Android.Runtime.Register("isUsingUnifiedKeycode", "()Z", "GetIsUsingUnifiedKeycodeHandler")]
            get;
		}
		
		static Delegate GetGetTestModeHandler()
		{
			if (cb_getTestMode == null)
				cb_getTestMode = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetTestMode);
			return cb_getTestMode;
		}
		
		/// <summary>
		/// Reads the property and returns the int directly to Java.
		/// </summary>
		static int n_GetTestMode(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Device.Common.HiJackServiceStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TestMode;
		}
		
		/// <summary>
		/// Abstract read-only int property answering Java's getTestMode().
		/// </summary>
		public abstract int TestMode
		{
            [global::Android.Runtime.Register("getTestMode", "()I", "GetGetTestModeHandler")]
            get;
		}

		/// <summary>
		/// Delegate caches for the Get...Handler methods above. Each starts null and is set on
		/// first request, and keeping the delegate in a static field holds it alive for as long as
		/// Java may call through it.
		/// </summary>
		private static Delegate cb_asBinder;
		private static Delegate cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
		private static Delegate cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_;
		private static Delegate cb_changeKCMapFile_Ljava_lang_String_arrayB;
		private static Delegate cb_changeKCMapFileToDefault;
		private static Delegate cb_changeTrayIcon_Landroid_view_KeyEvent_;
		private static Delegate cb_getAllHiJackData;
		private static Delegate cb_getHijackingKeys;
		private static Delegate cb_hasHardwareKey_I;
		private static Delegate cb_hasWakeupRes_Landroid_view_KeyEvent_;
		private static Delegate cb_hijackingKey_Landroid_view_KeyEvent_Z;
		private static Delegate cb_isWakeupRes_I;
		private static Delegate cb_performKeyPressFeedback_Landroid_view_KeyEvent_;
		private static Delegate cb_removeKCMapFile;
		private static Delegate cb_setAllHiJackData_arrayLdevice_common_HiJackData_;
		private static Delegate cb_setDirectInputStyle_Z;
		private static Delegate cb_setFixedNumberMode_Z;
		private static Delegate cb_setKeyControlMode_Z;
		private static Delegate cb_setWakeupRes_IZ;
		private static Delegate cb_updateMetaState_Landroid_view_KeyEvent_Z;
		private static Delegate cb_useUnifiedKeycode_Z;
		private static Delegate cb_getCurrentKCMapFile;
		private static Delegate cb_isDirectInputStyle;
		private static Delegate cb_isFinishedHandle;
		private static Delegate cb_isKeyControlMode;
		private static Delegate cb_isUsingUnifiedKeycode;
		private static Delegate cb_getTestMode;		
		/// <summary>
		/// Static lookup table for the Java Stub class, keyed by its JNI name and managed type and
		/// shared by all instances; class_ref, the threshold properties and every call into Java
		/// from this class go through it.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers("device/common/IHiJackService$Stub", typeof (HiJackServiceStub));
		
		/// <summary>
		/// Managed view of the Java Stub.Proxy class. Each interface member calls the Java method
		/// of the same name on the wrapped object, and each also has a handler and n_ callback so
		/// Java can reach a managed override in a type derived from Proxy. It has no OnTransact,
		/// and it adds InterfaceDescriptor.
		/// </summary>
		[global::Android.Runtime.Register ("device/common/IHiJackService$Stub$Proxy", DoNotGenerateAcw=true)]
		public class Proxy : global::Java.Lang.Object, global::Device.Common.IHiJackService
		{
			/// <summary>
			/// Proxy's own delegate caches, separate from the Stub's fields of the same names
			/// because each nested class keeps its own statics.
			/// </summary>
			private static Delegate cb_getCurrentKCMapFile;
			private static Delegate cb_getInterfaceDescriptor;
			private static Delegate cb_isDirectInputStyle;
			private static Delegate cb_isFinishedHandle;
			private static Delegate cb_isKeyControlMode;
			private static Delegate cb_isUsingUnifiedKeycode;
			private static Delegate cb_getTestMode;
			private static Delegate cb_asBinder;
			private static Delegate cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_;
			private static Delegate cb_changeKCMapFile_Ljava_lang_String_arrayB;
			private static Delegate cb_changeKCMapFileToDefault;
			private static Delegate cb_changeTrayIcon_Landroid_view_KeyEvent_;
			private static Delegate cb_getAllHiJackData;
			private static Delegate cb_getHijackingKeys;
			private static Delegate cb_hasHardwareKey_I;
			private static Delegate cb_hasWakeupRes_Landroid_view_KeyEvent_;
			private static Delegate cb_hijackingKey_Landroid_view_KeyEvent_Z;
			private static Delegate cb_isWakeupRes_I;
			private static Delegate cb_performKeyPressFeedback_Landroid_view_KeyEvent_;
			private static Delegate cb_removeKCMapFile;
			private static Delegate cb_setAllHiJackData_arrayLdevice_common_HiJackData_;
			private static Delegate cb_setDirectInputStyle_Z;
			private static Delegate cb_setFixedNumberMode_Z;
			private static Delegate cb_setKeyControlMode_Z;
			private static Delegate cb_setWakeupRes_IZ;
			private static Delegate cb_updateMetaState_Landroid_view_KeyEvent_Z;
			private static Delegate cb_useUnifiedKeycode_Z;

			/// <summary>
			/// Same lazy caching as the Stub handlers, but the callbacks below resolve the object
			/// as HiJackServiceStub.Proxy.
			/// </summary>
			static Delegate GetGetCurrentKCMapFileHandler ()
			{
				if (cb_getCurrentKCMapFile == null)
					cb_getCurrentKCMapFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentKCMapFile);
				return cb_getCurrentKCMapFile;
			}

			/// <summary>
			/// Reached only when Java calls getCurrentKCMapFile on an object whose managed side
			/// overrides it; the result is returned as a new Java string.
			/// </summary>
			static IntPtr n_GetCurrentKCMapFile (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.CurrentKCMapFile);
			}

			/// <summary>
			/// Virtual read-only property that asks the wrapped Java object for its current value.
			/// </summary>
			public virtual unsafe string CurrentKCMapFile {
				[Register ("getCurrentKCMapFile", "()Ljava/lang/String;", "GetGetCurrentKCMapFileHandler")]
				get {
					const string __id = "getCurrentKCMapFile.()Ljava/lang/String;";
					// InvokeVirtualObjectMethod resolves the method ID from the name-and-signature
					// id and calls it on this object's handle.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetString copies the Java string into .NET and, with TransferLocalRef,
					// releases the local reference; a null Java string gives null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			static Delegate GetGetInterfaceDescriptorHandler ()
			{
				if (cb_getInterfaceDescriptor == null)
					cb_getInterfaceDescriptor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInterfaceDescriptor);
				return cb_getInterfaceDescriptor;
			}

			/// <summary>
			/// Returns the managed InterfaceDescriptor to Java as a new string local reference.
			/// </summary>
			static IntPtr n_GetInterfaceDescriptor (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.InterfaceDescriptor);
			}

			/// <summary>
			/// Reads the interface descriptor string from the wrapped Java object through
			/// getInterfaceDescriptor.
			/// </summary>
			public virtual unsafe string InterfaceDescriptor {
				[Register ("getInterfaceDescriptor", "()Ljava/lang/String;", "GetGetInterfaceDescriptorHandler")]
				get {
					const string __id = "getInterfaceDescriptor.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned local reference is released once the string is copied, so
					// nothing is left to clean up.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			static Delegate GetIsDirectInputStyleHandler ()
			{
				if (cb_isDirectInputStyle == null)
					cb_isDirectInputStyle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDirectInputStyle);
				return cb_isDirectInputStyle;
			}

			/// <summary>
			/// Returns the managed property value to Java unchanged.
			/// </summary>
			static bool n_IsDirectInputStyle (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsDirectInputStyle;
			}

			/// <summary>
			/// Calls Java isDirectInputStyle(); the boolean comes back as a primitive with no
			/// reference to free.
			/// </summary>
			public virtual unsafe bool IsDirectInputStyle {
				[Register ("isDirectInputStyle", "()Z", "GetIsDirectInputStyleHandler")]
				get {
					const string __id = "isDirectInputStyle.()Z";
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}
			
			static Delegate GetIsFinishedHandleHandler ()
			{
				if (cb_isFinishedHandle == null)
					cb_isFinishedHandle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFinishedHandle);
				return cb_isFinishedHandle;
			}

			/// <summary>
			/// Returns the managed property value to Java unchanged.
			/// </summary>
			static bool n_IsFinishedHandle (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsFinishedHandle;
			}

			/// <summary>
			/// Calls Java isFinishedHandle() on the wrapped object and returns its boolean.
			/// </summary>
			public virtual unsafe bool IsFinishedHandle {
				[Register ("isFinishedHandle", "()Z", "GetIsFinishedHandleHandler")]
				get {
					const string __id = "isFinishedHandle.()Z";
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}
			
			static Delegate GetIsKeyControlModeHandler ()
			{
				if (cb_isKeyControlMode == null)
					cb_isKeyControlMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsKeyControlMode);
				return cb_isKeyControlMode;
			}

			/// <summary>
			/// Returns the managed property value to Java unchanged.
			/// </summary>
			static bool n_IsKeyControlMode (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsKeyControlMode;
			}

			/// <summary>
			/// Calls Java isKeyControlMode() on the wrapped object and returns its boolean.
			/// </summary>
			public virtual unsafe bool IsKeyControlMode {
				[Register ("isKeyControlMode", "()Z", "GetIsKeyControlModeHandler")]
				get {
					const string __id = "isKeyControlMode.()Z";
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}
			
			static Delegate GetIsUsingUnifiedKeycodeHandler ()
			{
				if (cb_isUsingUnifiedKeycode == null)
					cb_isUsingUnifiedKeycode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUsingUnifiedKeycode);
				return cb_isUsingUnifiedKeycode;
			}

			/// <summary>
			/// Returns the managed property value to Java unchanged.
			/// </summary>
			static bool n_IsUsingUnifiedKeycode (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsUsingUnifiedKeycode;
			}

			/// <summary>
			/// Calls Java isUsingUnifiedKeycode() on the wrapped object and returns its boolean.
			/// </summary>
			public virtual unsafe bool IsUsingUnifiedKeycode {
				[Register ("isUsingUnifiedKeycode", "()Z", "GetIsUsingUnifiedKeycodeHandler")]
				get {
					const string __id = "isUsingUnifiedKeycode.()Z";
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}
			
			static Delegate GetGetTestModeHandler ()
			{
				if (cb_getTestMode == null)
					cb_getTestMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTestMode);
				return cb_getTestMode;
			}

			/// <summary>
			/// Returns the managed int to Java unchanged.
			/// </summary>
			static int n_GetTestMode (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TestMode;
			}

			public virtual unsafe int TestMode {
				[Register ("getTestMode", "()I", "GetGetTestModeHandler")]
				get {
					const string __id = "getTestMode.()I";
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				}
			}
			
			static Delegate GetAsBinderHandler ()
			{
				if (cb_asBinder == null)
					cb_asBinder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsBinder);
				return cb_asBinder;
			}

			/// <summary>
			/// The binder is returned to Java as a new local reference, as in the Stub version.
			/// </summary>
			static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
			}

			/// <summary>
			/// Calls Java asBinder on the wrapped object and wraps the result, taking its local
			/// reference.
			/// </summary>
			[global::Android.Runtime.Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
			public virtual unsafe global::Android.OS.IBinder AsBinder ()
			{
				const string __id = "asBinder.()Landroid/os/IBinder;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			
			static Delegate GetBroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_Handler ()
			{
				if (cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ == null)
					cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_BroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_);
				return cb_broadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_;
			}

			/// <summary>
			/// Copies both Java strings and wraps the KeyEvent without ownership before calling the
			/// managed override.
			/// </summary>
			static void n_BroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.KeyEvent p2 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p2, JniHandleOwnership.DoNotTransfer);
				__this.BroadcastKey (p0, p1, p2);
			}

			/// <summary>
			/// Calls Java broadcastKey on the wrapped object with two strings and a KeyEvent.
			/// </summary>
			[global::Android.Runtime.Register ("broadcastKey", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/KeyEvent;)V", "GetBroadcastKey_Ljava_lang_String_Ljava_lang_String_Landroid_view_KeyEvent_Handler")]
			public virtual unsafe void BroadcastKey (string p0, string p1, global::Android.Views.KeyEvent p2)
			{
				// Each NewString makes a new Java string local reference, and a null string gives
				// a zero handle, so these two references must be freed after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					// The KeyEvent is passed by its existing handle, which is only borrowed here,
					// so it is not deleted in the finally block.
					__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("broadcastKey.(Ljava/lang/String;Ljava/lang/String;Landroid/view/KeyEvent;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
			
			static Delegate GetChangeKCMapFile_Ljava_lang_String_arrayBHandler ()
			{
				if (cb_changeKCMapFile_Ljava_lang_String_arrayB == null)
					cb_changeKCMapFile_Ljava_lang_String_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_ChangeKCMapFile_Ljava_lang_String_arrayB);
				return cb_changeKCMapFile_Ljava_lang_String_arrayB;
			}

			/// <summary>
			/// Like the Stub bridge: the Java byte array is copied into managed memory, and edits
			/// made by the override are copied back into the Java array afterwards.
			/// </summary>
			static int n_ChangeKCMapFile_Ljava_lang_String_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
				int __ret = __this.ChangeKCMapFile (p0, p1);
				if (p1 != null)
					JNIEnv.CopyArray (p1, native_p1);
				return __ret;
			}

			/// <summary>
			/// Calls Java changeKCMapFile with p1 as an in-out buffer: Java works on a copy, and
			/// its changes are copied back into p1 before this method returns.
			/// </summary>
			[global::Android.Runtime.Register ("changeKCMapFile", "(Ljava/lang/String;[B)I", "GetChangeKCMapFile_Ljava_lang_String_arrayBHandler")]
			public virtual unsafe int ChangeKCMapFile (string p0, byte[] p1)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				// NewArray makes a new Java byte array holding a copy of p1, so the Java side
				// never touches the managed array directly.
				IntPtr native_p1 = JNIEnv.NewArray (p1);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (native_p1);
					// The result is held in __rm before the finally block runs, so copying back
					// and freeing the references cannot change what is returned.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("changeKCMapFile.(Ljava/lang/String;[B)I", this, __args);
					return __rm;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					// Copy-back and release happen only for a non-null p1. For p1 = {1,2,3}, a
					// Java implementation that sets element 0 to 9 leaves p1 as {9,2,3} when this
					// returns, and because this sits in finally it also runs when the call throws.
					if (p1 != null) {
						JNIEnv.CopyArray (native_p1, p1);
						JNIEnv.DeleteLocalRef (native_p1);
					}
				}
			}
			
			static Delegate GetChangeKCMapFileToDefaultHandler ()
			{
				if (cb_changeKCMapFileToDefault == null)
					cb_changeKCMapFileToDefault = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ChangeKCMapFileToDefault);
				return cb_changeKCMapFileToDefault;
			}

			/// <summary>
			/// Returns the managed override's boolean to Java unchanged.
			/// </summary>
			static bool n_ChangeKCMapFileToDefault (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.ChangeKCMapFileToDefault ();
			}

			/// <summary>
			/// Calls Java changeKCMapFileToDefault() with no arguments and returns its boolean.
			/// </summary>
			[global::Android.Runtime.Register ("changeKCMapFileToDefault", "()Z", "GetChangeKCMapFileToDefaultHandler")]
			public virtual unsafe bool ChangeKCMapFileToDefault ()
			{
				const string __id = "changeKCMapFileToDefault.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			
			static Delegate GetChangeTrayIcon_Landroid_view_KeyEvent_Handler ()
			{
				if (cb_changeTrayIcon_Landroid_view_KeyEvent_ == null)
					cb_changeTrayIcon_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ChangeTrayIcon_Landroid_view_KeyEvent_);
				return cb_changeTrayIcon_Landroid_view_KeyEvent_;
			}

			/// <summary>
			/// Wraps the KeyEvent without taking Java's reference and calls the managed override.
			/// </summary>
			static void n_ChangeTrayIcon_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.ChangeTrayIcon (p0);
			}

			/// <summary>
			/// Calls Java changeTrayIcon with the KeyEvent's existing handle, or a zero handle for
			/// null.
			/// </summary>
			[global::Android.Runtime.Register ("changeTrayIcon", "(Landroid/view/KeyEvent;)V", "GetChangeTrayIcon_Landroid_view_KeyEvent_Handler")]
			public virtual unsafe void ChangeTrayIcon (global::Android.Views.KeyEvent p0)
			{
				const string __id = "changeTrayIcon.(Landroid/view/KeyEvent;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
			
			static Delegate GetGetAllHiJackDataHandler ()
			{
				if (cb_getAllHiJackData == null)
					cb_getAllHiJackData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAllHiJackData);
				return cb_getAllHiJackData;
			}

			/// <summary>
			/// Converts the managed override's result into a new Java array for Java to own.
			/// </summary>
			static IntPtr n_GetAllHiJackData (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.GetAllHiJackData ());
			}

			/// <summary>
			/// Calls Java getAllHiJackData on the wrapped object and returns the elements as a
			/// managed array.
			/// </summary>
			[global::Android.Runtime.Register ("getAllHiJackData", "()[Ldevice/common/HiJackData;", "GetGetAllHiJackDataHandler")]
			public virtual unsafe global::Device.Common.HiJackData[] GetAllHiJackData ()
			{
				const string __id = "getAllHiJackData.()[Ldevice/common/HiJackData;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray copies the Java array into a new managed array and, with
				// TransferLocalRef, frees the returned reference, so edits to the result do not
				// reach Java; a null Java array gives null.
				return (Device.Common.HiJackData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Device.Common.HiJackData));
			}
			
			static Delegate GetGetHijackingKeysHandler ()
			{
				if (cb_getHijackingKeys == null)
					cb_getHijackingKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHijackingKeys);
				return cb_getHijackingKeys;
			}

			/// <summary>
			/// Converts the managed override's result into a new Java HijackingKeys array.
			/// </summary>
			static IntPtr n_GetHijackingKeys (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.GetHijackingKeys ());
			}

			/// <summary>
			/// Calls Java getHijackingKeys and copies the result into a managed array, as
			/// GetAllHiJackData does.
			/// </summary>
			[global::Android.Runtime.Register ("getHijackingKeys", "()[Ldevice/common/HijackingKeys;", "GetGetHijackingKeysHandler")]
			public virtual unsafe global::Device.Common.HijackingKeys[] GetHijackingKeys ()
			{
				const string __id = "getHijackingKeys.()[Ldevice/common/HijackingKeys;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (Device.Common.HijackingKeys[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Device.Common.HijackingKeys));
			}
			
			static Delegate GetHasHardwareKey_IHandler ()
			{
				if (cb_hasHardwareKey_I == null)
					cb_hasHardwareKey_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_HasHardwareKey_I);
				return cb_hasHardwareKey_I;
			}

			/// <summary>
			/// Passes the primitive int to the managed override and returns its bool.
			/// </summary>
			static bool n_HasHardwareKey_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.HasHardwareKey (p0);
			}

			/// <summary>
			/// Calls Java hasHardwareKey(int); both the argument and the result are primitives, so
			/// there are no references to manage.
			/// </summary>
			[global::Android.Runtime.Register ("hasHardwareKey", "(I)Z", "GetHasHardwareKey_IHandler")]
			public virtual unsafe bool HasHardwareKey (int p0)
			{
				const string __id = "hasHardwareKey.(I)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetHasWakeupRes_Landroid_view_KeyEvent_Handler ()
			{
				if (cb_hasWakeupRes_Landroid_view_KeyEvent_ == null)
					cb_hasWakeupRes_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasWakeupRes_Landroid_view_KeyEvent_);
				return cb_hasWakeupRes_Landroid_view_KeyEvent_;
			}

			/// <summary>
			/// Wraps the KeyEvent without ownership and returns the override's bool.
			/// </summary>
			static bool n_HasWakeupRes_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.HasWakeupRes (p0);
			}

			/// <summary>
			/// Calls Java hasWakeupRes with the KeyEvent's borrowed handle, or a zero handle for
			/// null.
			/// </summary>
			[global::Android.Runtime.Register ("hasWakeupRes", "(Landroid/view/KeyEvent;)Z", "GetHasWakeupRes_Landroid_view_KeyEvent_Handler")]
			public virtual unsafe bool HasWakeupRes (global::Android.Views.KeyEvent p0)
			{
				const string __id = "hasWakeupRes.(Landroid/view/KeyEvent;)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetHijackingKey_Landroid_view_KeyEvent_ZHandler ()
			{
				if (cb_hijackingKey_Landroid_view_KeyEvent_Z == null)
					cb_hijackingKey_Landroid_view_KeyEvent_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_HijackingKey_Landroid_view_KeyEvent_Z);
				return cb_hijackingKey_Landroid_view_KeyEvent_Z;
			}

			/// <summary>
			/// Passes the wrapped KeyEvent and the primitive flag to the managed override.
			/// </summary>
			static bool n_HijackingKey_Landroid_view_KeyEvent_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.HijackingKey (p0, p1);
			}

			/// <summary>
			/// Calls Java hijackingKey with a borrowed KeyEvent handle and a flag, and returns the
			/// Java boolean.
			/// </summary>
			[global::Android.Runtime.Register ("hijackingKey", "(Landroid/view/KeyEvent;Z)Z", "GetHijackingKey_Landroid_view_KeyEvent_ZHandler")]
			public virtual unsafe bool HijackingKey (global::Android.Views.KeyEvent p0, bool p1)
			{
				const string __id = "hijackingKey.(Landroid/view/KeyEvent;Z)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetIsWakeupRes_IHandler ()
			{
				if (cb_isWakeupRes_I == null)
					cb_isWakeupRes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsWakeupRes_I);
				return cb_isWakeupRes_I;
			}

			/// <summary>
			/// Passes the primitive int to the managed override and returns its bool.
			/// </summary>
			static bool n_IsWakeupRes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsWakeupRes (p0);
			}

			/// <summary>
			/// Calls Java isWakeupRes(int) and returns the boolean result.
			/// </summary>
			[global::Android.Runtime.Register ("isWakeupRes", "(I)Z", "GetIsWakeupRes_IHandler")]
			public virtual unsafe bool IsWakeupRes (int p0)
			{
				const string __id = "isWakeupRes.(I)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetPerformKeyPressFeedback_Landroid_view_KeyEvent_Handler ()
			{
				if (cb_performKeyPressFeedback_Landroid_view_KeyEvent_ == null)
					cb_performKeyPressFeedback_Landroid_view_KeyEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PerformKeyPressFeedback_Landroid_view_KeyEvent_);
				return cb_performKeyPressFeedback_Landroid_view_KeyEvent_;
			}

			/// <summary>
			/// Wraps the KeyEvent without ownership and calls the managed override.
			/// </summary>
			static void n_PerformKeyPressFeedback_Landroid_view_KeyEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.PerformKeyPressFeedback (p0);
			}

			/// <summary>
			/// Calls Java performKeyPressFeedback with the KeyEvent's borrowed handle; there is no
			/// result.
			/// </summary>
			[global::Android.Runtime.Register ("performKeyPressFeedback", "(Landroid/view/KeyEvent;)V", "GetPerformKeyPressFeedback_Landroid_view_KeyEvent_Handler")]
			public virtual unsafe void PerformKeyPressFeedback (global::Android.Views.KeyEvent p0)
			{
				const string __id = "performKeyPressFeedback.(Landroid/view/KeyEvent;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
			
			static Delegate GetRemoveKCMapFileHandler ()
			{
				if (cb_removeKCMapFile == null)
					cb_removeKCMapFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_RemoveKCMapFile);
				return cb_removeKCMapFile;
			}

			/// <summary>
			/// Returns the managed override's boolean to Java unchanged.
			/// </summary>
			static bool n_RemoveKCMapFile (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RemoveKCMapFile ();
			}

			/// <summary>
			/// Calls Java removeKCMapFile() with no arguments and returns its boolean.
			/// </summary>
			[global::Android.Runtime.Register ("removeKCMapFile", "()Z", "GetRemoveKCMapFileHandler")]
			public virtual unsafe bool RemoveKCMapFile ()
			{
				const string __id = "removeKCMapFile.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			
			static Delegate GetSetAllHiJackData_arrayLdevice_common_HiJackData_Handler ()
			{
				if (cb_setAllHiJackData_arrayLdevice_common_HiJackData_ == null)
					cb_setAllHiJackData_arrayLdevice_common_HiJackData_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SetAllHiJackData_arrayLdevice_common_HiJackData_);
				return cb_setAllHiJackData_arrayLdevice_common_HiJackData_;
			}

			/// <summary>
			/// As in the Stub bridge, the element references are written back into the Java array
			/// after the override runs, and a null array skips the copy-back.
			/// </summary>
			static int n_SetAllHiJackData_arrayLdevice_common_HiJackData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Device.Common.HiJackData[] p0 = (global::Device.Common.HiJackData[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Device.Common.HiJackData));
				int __ret = __this.SetAllHiJackData (p0);
				if (p0 != null)
					JNIEnv.CopyArray (p0, native_p0);
				return __ret;
			}

			/// <summary>
			/// Calls Java setAllHiJackData with a copy of p0, then writes any element replaced on
			/// the Java side back into p0.
			/// </summary>
			[global::Android.Runtime.Register ("setAllHiJackData", "([Ldevice/common/HiJackData;)I", "GetSetAllHiJackData_arrayLdevice_common_HiJackData_Handler")]
			public virtual unsafe int SetAllHiJackData (global::Device.Common.HiJackData[] p0)
			{
				// NewArray makes a new Java array that refers to each element's Java object; a
				// null p0 gives a zero handle.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("setAllHiJackData.([Ldevice/common/HiJackData;)I", this, __args);
					// The int result is taken before the finally block copies elements back, so
					// the copy-back does not affect the return value.
					return __rm;
				} finally {
					// Only a non-null p0 is refreshed from the Java array and has its local
					// reference freed; the copy-back runs even if the Java call throws.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}
			
			static Delegate GetSetDirectInputStyle_ZHandler ()
			{
				if (cb_setDirectInputStyle_Z == null)
					cb_setDirectInputStyle_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetDirectInputStyle_Z);
				return cb_setDirectInputStyle_Z;
			}

			/// <summary>
			/// Passes the primitive flag to the managed override and returns its bool.
			/// </summary>
			static bool n_SetDirectInputStyle_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SetDirectInputStyle (p0);
			}

			/// <summary>
			/// Calls Java setDirectInputStyle(boolean) and returns the boolean result.
			/// </summary>
			[global::Android.Runtime.Register ("setDirectInputStyle", "(Z)Z", "GetSetDirectInputStyle_ZHandler")]
			public virtual unsafe bool SetDirectInputStyle (bool p0)
			{
				const string __id = "setDirectInputStyle.(Z)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetSetFixedNumberMode_ZHandler ()
			{
				if (cb_setFixedNumberMode_Z == null)
					cb_setFixedNumberMode_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetFixedNumberMode_Z);
				return cb_setFixedNumberMode_Z;
			}

			/// <summary>
			/// Passes the primitive flag to the managed override and returns its bool.
			/// </summary>
			static bool n_SetFixedNumberMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SetFixedNumberMode (p0);
			}

			/// <summary>
			/// Calls Java setFixedNumberMode(boolean) and returns the boolean result.
			/// </summary>
			[global::Android.Runtime.Register ("setFixedNumberMode", "(Z)Z", "GetSetFixedNumberMode_ZHandler")]
			public virtual unsafe bool SetFixedNumberMode (bool p0)
			{
				const string __id = "setFixedNumberMode.(Z)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetSetKeyControlMode_ZHandler ()
			{
				if (cb_setKeyControlMode_Z == null)
					cb_setKeyControlMode_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetKeyControlMode_Z);
				return cb_setKeyControlMode_Z;
			}

			/// <summary>
			/// Passes the primitive flag to the managed override and returns its bool.
			/// </summary>
			static bool n_SetKeyControlMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SetKeyControlMode (p0);
			}

			/// <summary>
			/// Calls Java setKeyControlMode(boolean) and returns the boolean result.
			/// </summary>
			[global::Android.Runtime.Register ("setKeyControlMode", "(Z)Z", "GetSetKeyControlMode_ZHandler")]
			public virtual unsafe bool SetKeyControlMode (bool p0)
			{
				const string __id = "setKeyControlMode.(Z)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetSetWakeupRes_IZHandler ()
			{
				if (cb_setWakeupRes_IZ == null)
					cb_setWakeupRes_IZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool, bool>) n_SetWakeupRes_IZ);
				return cb_setWakeupRes_IZ;
			}

			/// <summary>
			/// Passes the int and the flag, in order, to the managed override.
			/// </summary>
			static bool n_SetWakeupRes_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SetWakeupRes (p0, p1);
			}

			/// <summary>
			/// Calls Java setWakeupRes(int, boolean); the two arguments fill the two stack slots in
			/// signature order, which must match the JNI signature (IZ).
			/// </summary>
			[global::Android.Runtime.Register ("setWakeupRes", "(IZ)Z", "GetSetWakeupRes_IZHandler")]
			public virtual unsafe bool SetWakeupRes (int p0, bool p1)
			{
				const string __id = "setWakeupRes.(IZ)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			}
			
			static Delegate GetUpdateMetaState_Landroid_view_KeyEvent_ZHandler ()
			{
				if (cb_updateMetaState_Landroid_view_KeyEvent_Z == null)
					cb_updateMetaState_Landroid_view_KeyEvent_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_UpdateMetaState_Landroid_view_KeyEvent_Z);
				return cb_updateMetaState_Landroid_view_KeyEvent_Z;
			}

			/// <summary>
			/// Wraps the KeyEvent without ownership and passes it with the flag to the managed
			/// override.
			/// </summary>
			static void n_UpdateMetaState_Landroid_view_KeyEvent_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.KeyEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.KeyEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.UpdateMetaState (p0, p1);
			}

			/// <summary>
			/// Calls Java updateMetaState with a borrowed KeyEvent handle and a flag; there is no
			/// result.
			/// </summary>
			[global::Android.Runtime.Register ("updateMetaState", "(Landroid/view/KeyEvent;Z)V", "GetUpdateMetaState_Landroid_view_KeyEvent_ZHandler")]
			public virtual unsafe void UpdateMetaState (global::Android.Views.KeyEvent p0, bool p1)
			{
				const string __id = "updateMetaState.(Landroid/view/KeyEvent;Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
			
			static Delegate GetUseUnifiedKeycode_ZHandler ()
			{
				if (cb_useUnifiedKeycode_Z == null)
					cb_useUnifiedKeycode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_UseUnifiedKeycode_Z);
				return cb_useUnifiedKeycode_Z;
			}

			/// <summary>
			/// Passes the primitive flag to the managed override; nothing is returned.
			/// </summary>
			static void n_UseUnifiedKeycode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Device.Common.HiJackServiceStub.Proxy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.UseUnifiedKeycode (p0);
			}

			/// <summary>
			/// Calls Java useUnifiedKeycode(boolean) on the wrapped object.
			/// </summary>
			[global::Android.Runtime.Register ("useUnifiedKeycode", "(Z)V", "GetUseUnifiedKeycode_ZHandler")]
			public virtual unsafe void UseUnifiedKeycode (bool p0)
			{
				const string __id = "useUnifiedKeycode.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
			/// <summary>
			/// Proxy's own lookup table, keyed by the Java Stub$Proxy class, so its calls resolve
			/// against that class and not against the Stub's _members.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("device/common/IHiJackService$Stub$Proxy", typeof (HiJackServiceStub.Proxy));

			/// <summary>
			/// Raw JNI handle of the Java Proxy class, held by the Proxy's _members table.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the Java.Lang.Object machinery at the Proxy table when it resolves method
			/// IDs.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// Names the Java Proxy class as this binding's threshold, so the runtime can tell a
			/// plain Proxy from a managed subclass.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// The managed type paired with the threshold class, taken from the same table.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// The only constructor shown; it is protected, so outside code gets a Proxy by
			/// wrapping an existing Java handle, for example through AsInterface, rather than with
			/// new.
			/// </summary>
			protected Proxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
