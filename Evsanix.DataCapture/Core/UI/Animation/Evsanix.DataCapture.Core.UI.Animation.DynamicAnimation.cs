/*
 * Exposes a Java animation class and its nested listener and property types to C# through JNI, so
 * C# code can drive an animation that runs in Java and Java can call back into C# overrides and
 * event handlers. Outgoing calls go through the shared _members table, which finds each Java
 * method by its name-and-signature string and chooses between virtual and non-virtual dispatch.
 * Incoming calls arrive at the static n_ methods, which the runtime finds through the handler
 * names given in each Register attribute. The static ViewProperty getters read Java static fields
 * through field IDs that are looked up once and then cached. Each listener interface has an
 * Invoker class that wraps Java implementations and an Implementor class that turns Java callbacks
 * into C# EventHandler calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Animation {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.evsanix.datacapture.core.ui.animation.DynamicAnimation<T>"})]
	public abstract class DynamicAnimation : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='MIN_VISIBLE_CHANGE_ALPHA']"
		[Register ("MIN_VISIBLE_CHANGE_ALPHA")]
		public const float MinVisibleChangeAlpha = (float) 0.00390625;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='MIN_VISIBLE_CHANGE_PIXELS']"
		[Register ("MIN_VISIBLE_CHANGE_PIXELS")]
		public const float MinVisibleChangePixels = (float) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='MIN_VISIBLE_CHANGE_ROTATION_DEGREES']"
		[Register ("MIN_VISIBLE_CHANGE_ROTATION_DEGREES")]
		public const float MinVisibleChangeRotationDegrees = (float) 0.1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='MIN_VISIBLE_CHANGE_SCALE']"
		[Register ("MIN_VISIBLE_CHANGE_SCALE")]
		public const float MinVisibleChangeScale = (float) 0.002;

		// Cached JNI field ID for the Java static field ALPHA. IntPtr.Zero means it has not been
		// looked up yet. Every ViewProperty getter below follows this pattern, each with its own
		// cache field.
		static IntPtr ALPHA_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='ALPHA']"
		[Register ("ALPHA")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty Alpha {
			// Only the field ID is cached. The field value is fetched from Java on every read, so
			// a change made on the Java side shows up here.
			get {
				// GetStaticFieldID needs the exact JNI type descriptor. If the name or descriptor
				// stops matching the Java class, the lookup fails with an exception on the first
				// read, not at build time.
				if (ALPHA_jfieldId == IntPtr.Zero)
					ALPHA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALPHA", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				// GetStaticObjectField returns a JNI local reference, or zero when the Java field
				// holds null.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALPHA_jfieldId);
				// TransferLocalRef hands the local reference to the wrapper lookup, which then
				// releases it, so this getter must not delete it. A zero handle yields null.
				// Because ViewProperty is abstract, a Java instance with no registered C# subclass
				// comes back wrapped as ViewPropertyInvoker.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for ROTATION, written once on the first read of Rotation.
		static IntPtr ROTATION_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='ROTATION']"
		[Register ("ROTATION")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty Rotation {
			get {
				// Same lazy lookup as Alpha. Only the field name differs, and the descriptor must
				// still name DynamicAnimation$ViewProperty.
				if (ROTATION_jfieldId == IntPtr.Zero)
					ROTATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ROTATION", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ROTATION_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for ROTATION_X.
		static IntPtr ROTATION_X_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='ROTATION_X']"
		[Register ("ROTATION_X")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty RotationX {
			get {
				// Looks up the ID on class_ref, so the field must be declared on, or visible from,
				// the DynamicAnimation Java class.
				if (ROTATION_X_jfieldId == IntPtr.Zero)
					ROTATION_X_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ROTATION_X", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ROTATION_X_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for ROTATION_Y.
		static IntPtr ROTATION_Y_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='ROTATION_Y']"
		[Register ("ROTATION_Y")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty RotationY {
			get {
				if (ROTATION_Y_jfieldId == IntPtr.Zero)
					ROTATION_Y_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ROTATION_Y", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ROTATION_Y_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for SCALE_X.
		static IntPtr SCALE_X_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='SCALE_X']"
		[Register ("SCALE_X")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty ScaleX {
			get {
				if (SCALE_X_jfieldId == IntPtr.Zero)
					SCALE_X_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCALE_X", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				// Each read yields a fresh local reference, which the next line passes on so that
				// no reference builds up across repeated reads.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SCALE_X_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for SCALE_Y.
		static IntPtr SCALE_Y_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='SCALE_Y']"
		[Register ("SCALE_Y")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty ScaleY {
			get {
				if (SCALE_Y_jfieldId == IntPtr.Zero)
					SCALE_Y_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCALE_Y", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SCALE_Y_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for SCROLL_X.
		static IntPtr SCROLL_X_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='SCROLL_X']"
		[Register ("SCROLL_X")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty ScrollX {
			get {
				if (SCROLL_X_jfieldId == IntPtr.Zero)
					SCROLL_X_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCROLL_X", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SCROLL_X_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for SCROLL_Y.
		static IntPtr SCROLL_Y_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='SCROLL_Y']"
		[Register ("SCROLL_Y")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty ScrollY {
			get {
				if (SCROLL_Y_jfieldId == IntPtr.Zero)
					SCROLL_Y_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCROLL_Y", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SCROLL_Y_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for TRANSLATION_X.
		static IntPtr TRANSLATION_X_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='TRANSLATION_X']"
		[Register ("TRANSLATION_X")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty TranslationX {
			get {
				if (TRANSLATION_X_jfieldId == IntPtr.Zero)
					TRANSLATION_X_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRANSLATION_X", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TRANSLATION_X_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for TRANSLATION_Y.
		static IntPtr TRANSLATION_Y_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='TRANSLATION_Y']"
		[Register ("TRANSLATION_Y")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty TranslationY {
			get {
				if (TRANSLATION_Y_jfieldId == IntPtr.Zero)
					TRANSLATION_Y_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRANSLATION_Y", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TRANSLATION_Y_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for TRANSLATION_Z.
		static IntPtr TRANSLATION_Z_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='TRANSLATION_Z']"
		[Register ("TRANSLATION_Z")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty TranslationZ {
			get {
				if (TRANSLATION_Z_jfieldId == IntPtr.Zero)
					TRANSLATION_Z_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRANSLATION_Z", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TRANSLATION_Z_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for the Java field X. The C# property X below is a static member of this
		// class and is unrelated to any instance coordinate.
		static IntPtr X_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='X']"
		[Register ("X")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty X {
			get {
				if (X_jfieldId == IntPtr.Zero)
					X_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "X", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, X_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for the Java field Y.
		static IntPtr Y_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='Y']"
		[Register ("Y")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty Y {
			get {
				if (Y_jfieldId == IntPtr.Zero)
					Y_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Y", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Y_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Field-ID cache for the Java field Z.
		static IntPtr Z_jfieldId;


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/field[@name='Z']"
		[Register ("Z")]
		public static global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty Z {
			get {
				if (Z_jfieldId == IntPtr.Zero)
					Z_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Z", "Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Z_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.ViewProperty> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Binds this C# type to the Java class by its JNI name. Every instance call below goes
		// through its InstanceMethods, which resolves and caches method IDs from the
		// name-plus-signature strings. Because it is static readonly, class_ref is usable before
		// any instance exists, which the static getters rely on.
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation", typeof (DynamicAnimation));

		// JNI class reference used by the static field lookups above. It comes from _members, so
		// both stay tied to the same Java class.
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Returns the shared table so the runtime knows which Java class this wrapper's calls are
		// declared on. Each nested type overrides this with its own table.
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// ThresholdClass and ThresholdType mark this wrapper's own level in the hierarchy. The
		// runtime compares an object against them when choosing between virtual and non-virtual
		// Java calls.
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Called by the runtime to wrap an existing Java object rather than create one. transfer
		// says whether the wrapper takes over javaReference or must make its own reference. The
		// class is abstract, so only subclasses and the runtime reach this constructor.
		protected DynamicAnimation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Delegate cache for the Java-to-C# path of isRunning. It is built on first request and
		// then reused, so the runtime always registers the same delegate.
		static Delegate cb_isRunning;
#pragma warning disable 0169
		// Connector named in the Register attribute on IsRunning. The runtime looks it up by that
		// string when a C# subclass overrides the member, so renaming it without updating the
		// attribute breaks registration. CreateDelegate wraps n_IsRunning so exceptions thrown in
		// C# are handled at the JNI boundary.
		static Delegate GetIsRunningHandler ()
		{
			if (cb_isRunning == null)
				cb_isRunning = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsRunning);
			return cb_isRunning;
		}

		// Entry point when Java calls isRunning on an object whose C# class overrides IsRunning.
		// It finds the C# peer for native__this and forwards the call to the override.
		static bool n_IsRunning (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the calling Java frame.
			// Taking ownership here would release a reference that JNI frees itself on return.
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsRunning;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='isRunning' and count(parameter)=0]"
		public virtual unsafe bool IsRunning {
			// The Register attribute sits on the getter, not the property, because the Java member
			// is the method isRunning with signature ()Z.
			[Register ("isRunning", "()Z", "GetIsRunningHandler")]
			get {
				// The id string is the Java method name, a dot, then the JNI signature. _members
				// uses it as the lookup key, so it must match the Register signature exactly.
				const string __id = "isRunning.()Z";
				try {
					// If this object is exactly this wrapper type, the call goes through JNI
					// virtually. If it is a C# subclass, the call is made non-virtually on this
					// Java class, so an override that calls base.IsRunning reaches the Java method
					// instead of looping back into itself. There are no arguments, so null is
					// passed.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Delegate cache for the Java-to-C# path of getMinimumVisibleChange.
		static Delegate cb_getMinimumVisibleChange;
#pragma warning disable 0169
		static Delegate GetGetMinimumVisibleChangeHandler ()
		{
			if (cb_getMinimumVisibleChange == null)
				cb_getMinimumVisibleChange = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetMinimumVisibleChange);
			return cb_getMinimumVisibleChange;
		}

		// Forwards a Java call of getMinimumVisibleChange to the C# override of
		// MinimumVisibleChange. The float goes back across JNI unchanged.
		static float n_GetMinimumVisibleChange (IntPtr jnienv, IntPtr native__this)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MinimumVisibleChange;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='getMinimumVisibleChange' and count(parameter)=0]"
		public virtual unsafe float MinimumVisibleChange {
			[Register ("getMinimumVisibleChange", "()F", "GetGetMinimumVisibleChangeHandler")]
			get {
				// Signature ()F: no arguments, and a Java float result that maps directly to C#
				// float.
				const string __id = "getMinimumVisibleChange.()F";
				try {
					// Float variant of the virtual-or-non-virtual dispatch used for IsRunning.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Delegate cache for addEndListener. Its Func takes the JNI environment, the target and
		// the listener handle, and returns a handle.
		static Delegate cb_addEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_;
#pragma warning disable 0169
		static Delegate GetAddEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_Handler ()
		{
			if (cb_addEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_ == null)
				cb_addEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_);
			return cb_addEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_;
		}

		// Wraps both the target and the listener handle, calls the C# override, then turns the
		// returned wrapper into a local reference for Java. A zero listener handle reaches the
		// override as null.
		static IntPtr n_AddEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener arrives as a raw handle. GetObject returns its existing C# peer, or an
			// IOnAnimationEndListenerInvoker when the Java object has no C# implementation.
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a new local reference, so the C# wrapper keeps its own. A
			// null result becomes a zero handle, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.AddEndListener (listener));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='addEndListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.animation.DynamicAnimation.OnAnimationEndListener']]"
		[Register ("addEndListener", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationEndListener;)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;", "GetAddEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_Handler")]
		public virtual unsafe global::Java.Lang.Object AddEndListener (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener listener)
		{
			// The signature names DynamicAnimation as the Java return type, but the C# return type
			// is Java.Lang.Object. A caller that needs the animation type casts the result, for
			// example with JavaCast.
			const string __id = "addEndListener.(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationEndListener;)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;";
			try {
				// stackalloc keeps the single argument on the stack only for the length of the
				// call, so the buffer must not escape this method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent as a zero handle, which is Java null. Any other listener
				// must derive from Java.Lang.Object: a C# class that implements the interface
				// without deriving from it fails this cast with InvalidCastException.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// The result is a JniObjectReference that holds a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives that local reference to the returned wrapper. A Java null
				// result yields null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate cache for addUpdateListener, the update-listener counterpart of addEndListener.
		static Delegate cb_addUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_;
#pragma warning disable 0169
		static Delegate GetAddUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_Handler ()
		{
			if (cb_addUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_ == null)
				cb_addUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_);
			return cb_addUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_;
		}

		// Same flow as the end-listener callback, except that the handle resolves to an
		// IOnAnimationUpdateListener peer or its Invoker.
		static IntPtr n_AddUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AddUpdateListener (listener));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='addUpdateListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.animation.DynamicAnimation.OnAnimationUpdateListener']]"
		[Register ("addUpdateListener", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationUpdateListener;)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;", "GetAddUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_Handler")]
		public virtual unsafe global::Java.Lang.Object AddUpdateListener (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener listener)
		{
			// The descriptor names DynamicAnimation$OnAnimationUpdateListener, the JNI form of the
			// nested Java interface. A mismatch fails at the first call.
			const string __id = "addUpdateListener.(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationUpdateListener;)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes Java null. A non-null listener must derive from Java.Lang.Object,
				// or the cast throws.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate cache for cancel, reused across all registrations.
		static Delegate cb_cancel;
#pragma warning disable 0169
		static Delegate GetCancelHandler ()
		{
			if (cb_cancel == null)
				cb_cancel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Cancel);
			return cb_cancel;
		}

		// Runs a C# override of Cancel when Java calls cancel on the object. Nothing is returned
		// to Java.
		static void n_Cancel (IntPtr jnienv, IntPtr native__this)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Cancel ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='cancel' and count(parameter)=0]"
		[Register ("cancel", "()V", "GetCancelHandler")]
		public virtual unsafe void Cancel ()
		{
			const string __id = "cancel.()V";
			try {
				// Void call with no arguments. The virtual or non-virtual choice follows the same
				// rule as the other instance calls.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Delegate cache for doAnimationFrame. The Func's long parameter carries the Java long
		// frame time.
		static Delegate cb_doAnimationFrame_J;
#pragma warning disable 0169
		static Delegate GetDoAnimationFrame_JHandler ()
		{
			if (cb_doAnimationFrame_J == null)
				cb_doAnimationFrame_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, bool>) n_DoAnimationFrame_J);
			return cb_doAnimationFrame_J;
		}

		// Bridges Java's doAnimationFrame into the C# override and returns its bool to Java
		// unchanged.
		static bool n_DoAnimationFrame_J (IntPtr jnienv, IntPtr native__this, long frameTime)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DoAnimationFrame (frameTime);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='doAnimationFrame' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("doAnimationFrame", "(J)Z", "GetDoAnimationFrame_JHandler")]
		public virtual unsafe bool DoAnimationFrame (long frameTime)
		{
			// J in the signature is the JNI code for Java long, which matches C# long, so
			// frameTime crosses without conversion or narrowing.
			const string __id = "doAnimationFrame.(J)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The frame time is passed as given. Whatever unit or range it needs is up to the
				// Java method.
				__args [0] = new JniArgumentValue (frameTime);
				// Returns Java's boolean result directly. The call blocks until the Java method
				// returns.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Delegate cache for removeEndListener. It is an Action because the Java method returns
		// void.
		static Delegate cb_removeEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_;
#pragma warning disable 0169
		static Delegate GetRemoveEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_Handler ()
		{
			if (cb_removeEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_ == null)
				cb_removeEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_);
			return cb_removeEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_;
		}

		// Resolves the listener handle to its C# peer and forwards the call to the
		// RemoveEndListener override.
		static void n_RemoveEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.RemoveEndListener (listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='removeEndListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.animation.DynamicAnimation.OnAnimationEndListener']]"
		[Register ("removeEndListener", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationEndListener;)V", "GetRemoveEndListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationEndListener_Handler")]
		public virtual unsafe void RemoveEndListener (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener listener)
		{
			const string __id = "removeEndListener.(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationEndListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null and cast rules as AddEndListener. The Java side receives the handle of
				// the listener's own Java object.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Delegate cache for removeUpdateListener.
		static Delegate cb_removeUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_;
#pragma warning disable 0169
		static Delegate GetRemoveUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_Handler ()
		{
			if (cb_removeUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_ == null)
				cb_removeUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_);
			return cb_removeUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_;
		}

		// Forwards a Java removeUpdateListener call to the C# override. A zero listener handle
		// arrives as null.
		static void n_RemoveUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.RemoveUpdateListener (listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='removeUpdateListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.animation.DynamicAnimation.OnAnimationUpdateListener']]"
		[Register ("removeUpdateListener", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationUpdateListener;)V", "GetRemoveUpdateListener_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_OnAnimationUpdateListener_Handler")]
		public virtual unsafe void RemoveUpdateListener (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener listener)
		{
			const string __id = "removeUpdateListener.(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationUpdateListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes Java null. Other listeners must derive from Java.Lang.Object for
				// the cast to succeed.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Delegate cache for setMaxValue. Its float parameter passes straight through.
		static Delegate cb_setMaxValue_F;
#pragma warning disable 0169
		static Delegate GetSetMaxValue_FHandler ()
		{
			if (cb_setMaxValue_F == null)
				cb_setMaxValue_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetMaxValue_F);
			return cb_setMaxValue_F;
		}

		// Bridges Java's setMaxValue to the C# override and returns its result to Java as a new
		// local reference.
		static IntPtr n_SetMaxValue_F (IntPtr jnienv, IntPtr native__this, float max)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetMaxValue (max));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='setMaxValue' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setMaxValue", "(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;", "GetSetMaxValue_FHandler")]
		public virtual unsafe global::Java.Lang.Object SetMaxValue (float max)
		{
			// (F) takes a Java float, and the return descriptor names DynamicAnimation.
			const string __id = "setMaxValue.(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// JniArgumentValue stores the value in the jvalue float slot, so it is not widened
				// to double.
				__args [0] = new JniArgumentValue (max);
				// Object-returning virtual call. The result is handled the same way as in
				// AddEndListener.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate cache for setMinValue.
		static Delegate cb_setMinValue_F;
#pragma warning disable 0169
		static Delegate GetSetMinValue_FHandler ()
		{
			if (cb_setMinValue_F == null)
				cb_setMinValue_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetMinValue_F);
			return cb_setMinValue_F;
		}

		// Forwards a Java setMinValue call to the C# override, returning its result as a local
		// reference.
		static IntPtr n_SetMinValue_F (IntPtr jnienv, IntPtr native__this, float min)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetMinValue (min));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='setMinValue' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setMinValue", "(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;", "GetSetMinValue_FHandler")]
		public virtual unsafe global::Java.Lang.Object SetMinValue (float min)
		{
			// The float is passed to Java unchanged. Any range rule between the min and max values
			// is applied, if at all, by the Java method.
			const string __id = "setMinValue.(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (min);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate cache for setMinimumVisibleChange.
		static Delegate cb_setMinimumVisibleChange_F;
#pragma warning disable 0169
		static Delegate GetSetMinimumVisibleChange_FHandler ()
		{
			if (cb_setMinimumVisibleChange_F == null)
				cb_setMinimumVisibleChange_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetMinimumVisibleChange_F);
			return cb_setMinimumVisibleChange_F;
		}

		// Forwards the Java call to the C# override of SetMinimumVisibleChange.
		static IntPtr n_SetMinimumVisibleChange_F (IntPtr jnienv, IntPtr native__this, float minimumVisibleChange)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetMinimumVisibleChange (minimumVisibleChange));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='setMinimumVisibleChange' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setMinimumVisibleChange", "(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;", "GetSetMinimumVisibleChange_FHandler")]
		public virtual unsafe global::Java.Lang.Object SetMinimumVisibleChange (float minimumVisibleChange)
		{
			// Pairs with the MinimumVisibleChange getter, which reads back through
			// getMinimumVisibleChange.
			const string __id = "setMinimumVisibleChange.(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (minimumVisibleChange);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate cache for setStartValue.
		static Delegate cb_setStartValue_F;
#pragma warning disable 0169
		static Delegate GetSetStartValue_FHandler ()
		{
			if (cb_setStartValue_F == null)
				cb_setStartValue_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetStartValue_F);
			return cb_setStartValue_F;
		}

		// Forwards a Java setStartValue call to the C# override and returns its result to Java.
		static IntPtr n_SetStartValue_F (IntPtr jnienv, IntPtr native__this, float startValue)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetStartValue (startValue));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='setStartValue' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setStartValue", "(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;", "GetSetStartValue_FHandler")]
		public virtual unsafe global::Java.Lang.Object SetStartValue (float startValue)
		{
			// Passes the float start value unchanged. The signature returns DynamicAnimation,
			// which is surfaced here as Java.Lang.Object.
			const string __id = "setStartValue.(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (startValue);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate cache for setStartVelocity.
		static Delegate cb_setStartVelocity_F;
#pragma warning disable 0169
		static Delegate GetSetStartVelocity_FHandler ()
		{
			if (cb_setStartVelocity_F == null)
				cb_setStartVelocity_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetStartVelocity_F);
			return cb_setStartVelocity_F;
		}

		// Forwards a Java setStartVelocity call to the C# override.
		static IntPtr n_SetStartVelocity_F (IntPtr jnienv, IntPtr native__this, float startVelocity)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetStartVelocity (startVelocity));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='setStartVelocity' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setStartVelocity", "(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;", "GetSetStartVelocity_FHandler")]
		public virtual unsafe global::Java.Lang.Object SetStartVelocity (float startVelocity)
		{
			// Same shape as the other float setters: one float argument and an object result taken
			// over with TransferLocalRef.
			const string __id = "setStartVelocity.(F)Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (startVelocity);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Delegate cache for start.
		static Delegate cb_start;
#pragma warning disable 0169
		static Delegate GetStartHandler ()
		{
			if (cb_start == null)
				cb_start = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Start);
			return cb_start;
		}

		// Runs a C# override of Start when Java calls start on the object.
		static void n_Start (IntPtr jnienv, IntPtr native__this)
		{
			global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Start ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation']/method[@name='start' and count(parameter)=0]"
		[Register ("start", "()V", "GetStartHandler")]
		public virtual unsafe void Start ()
		{
			const string __id = "start.()V";
			try {
				// Void call with no arguments. A C# override calling base.Start reaches the Java
				// method through the non-virtual path.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Wraps a Java object that implements OnAnimationEndListener but has no C# class of its
		// own, so C# code can call it through IOnAnimationEndListener. DoNotGenerateAcw is set
		// because the Java interface already exists and no Java class is produced for this
		// wrapper.
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationEndListener", DoNotGenerateAcw=true)]
		internal class IOnAnimationEndListenerInvoker : global::Java.Lang.Object, IOnAnimationEndListener {

			/// <summary>
			/// Global reference to the wrapped object's concrete Java class. It is set in the
			/// constructor, released in Dispose, and used to look up method IDs.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// The Java interface class itself, used by Validate for the instance check.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike the outer class, this returns the object's concrete class rather than the
			/// interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Returns the existing C# peer for the handle or wraps it. transfer decides who
			/// releases the handle.
			/// </summary>
			public static IOnAnimationEndListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the constructor's base call, before any wrapper state exists. A handle
			/// whose object is not an instance of the interface is refused with
			/// InvalidCastException before the wrapper takes ownership of it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.animation.DynamicAnimation.OnAnimationEndListener"));
				return handle;
			}

			/// <summary>
			/// Releases the class global reference, then lets the base dispose the object handle.
			/// Zeroing the field makes a second Dispose skip the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The base constructor receives the handle only after Validate has checked it.
			/// </summary>
			public IOnAnimationEndListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current
				// native frame.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				// A global reference is kept because the class is needed in later calls, after
				// this frame's local references are gone.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is deleted at once so it does not take up one of the frame's
				// limited local slots.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache for onAnimationEnd, named by the interface's Register attribute as
			/// the handler for Java calls into C# implementations.
			/// </summary>
			static Delegate cb_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF;
#pragma warning disable 0169
			static Delegate GetOnAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFFHandler ()
			{
				if (cb_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF == null)
					cb_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, float, float>) n_OnAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF);
				return cb_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF;
			}

			/// <summary>
			/// Java-to-C# entry for onAnimationEnd. It resolves the listener and the animation
			/// argument to C# objects and forwards the bool and the two floats as received.
			/// </summary>
			static void n_OnAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, float p2, float p3)
			{
				global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationEndListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A zero native_p0 gives null, so C# implementations must accept a null p0.
				global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnAnimationEnd (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache held per instance rather than static, because it is resolved against
			/// this instance's own class_ref, which can differ between wrapped objects.
			/// </summary>
			IntPtr id_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF;
			public unsafe void OnAnimationEnd (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, bool p1, float p2, float p3)
			{
				// On the first call, looks up onAnimationEnd with signature (DynamicAnimation,
				// boolean, float, float) returning void.
				if (id_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF == IntPtr.Zero)
					id_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF = JNIEnv.GetMethodID (class_ref, "onAnimationEnd", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;ZFF)V");
				// Four JValue slots in parameter order. JNI reads them by position, so the order
				// must match the signature.
				JValue* __args = stackalloc JValue [4];
				// A null animation is sent as Java null.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// Calls the Java method on the wrapped object. A Java exception thrown there is
				// raised in C# as an exception.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFF, __args);
			}

			/// <summary>
			/// Peer table for the Java interface. java_class_ref and JniPeerMembers are both read
			/// from it.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationEndListener", typeof (IOnAnimationEndListenerInvoker));
		}
		// Carries the four onAnimationEnd arguments to C# event handlers. The values are fixed at
		// construction and read-only afterwards.
		public class AnimationEndEventArgs : global::System.EventArgs {
			private global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0;

			private bool p1;

			private float p2;

			private float p3;

			/// <summary>
			/// Stores the arguments in the order Java passed them.
			/// </summary>
			public AnimationEndEventArgs (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, bool p1, float p2, float p3)
			{
				this.p0 = p0;
				this.p1 = p1;
				this.p2 = p2;
				this.p3 = p3;
			}

			public global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation P0 {
				get { return p0; }
			}

			public bool P1 {
				get { return p1; }
			}

			public float P2 {
				get { return p2; }
			}

			public float P3 {
				get { return p3; }
			}
		}
		// Java-callable object registered under the Java class name in the attribute. Java calls
		// onAnimationEnd on it, and it raises the C# Handler with the stored sender.
		[global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/ui/animation/DynamicAnimation_OnAnimationEndListenerImplementor")]
		internal sealed class IOnAnimationEndListenerImplementor : global::Java.Lang.Object, IOnAnimationEndListener {

			/// <summary>
			/// Passed as the sender argument on every Handler call.
			/// </summary>
			object sender;

			/// <summary>
			/// Handlers are combined and removed with delegate + and -. Null means no subscriber.
			/// </summary>
			public EventHandler<AnimationEndEventArgs> Handler;
			/// <summary>
			/// StartCreateInstance creates the Java object for the registered class, using its
			/// no-argument constructor signature, and returns a local reference that
			/// TransferLocalRef hands to this wrapper.
			/// </summary>
			public IOnAnimationEndListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/ui/animation/DynamicAnimation_OnAnimationEndListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
			{
				// FinishCreateInstance then runs the Java constructor on the handle that is
				// already attached to this wrapper. Only after that is sender stored.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
			
			/// <summary>
			/// Called from Java. If no Handler is subscribed, the callback does nothing.
			/// </summary>
			public void OnAnimationEnd (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, bool p1, float p2, float p3)
			{
				// Handler is copied to a local first, so a handler removed on another thread
				// between the check and the call cannot cause a NullReferenceException.
				var __h = Handler;
				if (__h != null)
					__h (sender, new AnimationEndEventArgs (p0, p1, p2, p3));
			}

			/// <summary>
			/// Returns true when no handler remains. value must not be null.
			/// </summary>
			internal static bool __IsEmpty (IOnAnimationEndListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		// Counterpart of IOnAnimationEndListenerInvoker for OnAnimationUpdateListener, with the
		// same reference handling and a three-argument callback.
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationUpdateListener", DoNotGenerateAcw=true)]
		internal class IOnAnimationUpdateListenerInvoker : global::Java.Lang.Object, IOnAnimationUpdateListener {

			/// <summary>
			/// Global reference to the wrapped object's concrete class, released in Dispose.
			/// </summary>
			IntPtr class_ref;

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static IOnAnimationUpdateListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener> (handle, transfer);
			}

			/// <summary>
			/// Refuses handles whose object is not an OnAnimationUpdateListener, before the base
			/// constructor takes ownership.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.animation.DynamicAnimation.OnAnimationUpdateListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the class global reference once and clears it before base disposal.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs first. Then the concrete class is fetched as a local reference,
			/// promoted to a global reference, and the local reference is dropped.
			/// </summary>
			public IOnAnimationUpdateListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache for onAnimationUpdate.
			/// </summary>
			static Delegate cb_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF;
#pragma warning disable 0169
			static Delegate GetOnAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FFHandler ()
			{
				if (cb_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF == null)
					cb_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float, float>) n_OnAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF);
				return cb_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF;
			}

			/// <summary>
			/// Java-to-C# entry for onAnimationUpdate. A zero native_p0 reaches the implementation
			/// as null, and both floats pass through unchanged.
			/// </summary>
			static void n_OnAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1, float p2)
			{
				global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation.IOnAnimationUpdateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnAnimationUpdate (p0, p1, p2);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID cache, because it is resolved against this wrapper's own
			/// class_ref.
			/// </summary>
			IntPtr id_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF;
			public unsafe void OnAnimationUpdate (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, float p1, float p2)
			{
				// On the first call, looks up onAnimationUpdate with signature (DynamicAnimation,
				// float, float) returning void.
				if (id_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF == IntPtr.Zero)
					id_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF = JNIEnv.GetMethodID (class_ref, "onAnimationUpdate", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;FF)V");
				// Three JValue slots in signature order: the animation handle, then the two
				// floats.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FF, __args);
			}

			/// <summary>
			/// Peer table for the Java update-listener interface.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationUpdateListener", typeof (IOnAnimationUpdateListenerInvoker));
		}
		// Carries the three onAnimationUpdate arguments to event handlers. They are read-only
		// after construction.
		public class AnimationUpdateEventArgs : global::System.EventArgs {
			private global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0;

			private float p1;

			private float p2;

			/// <summary>
			/// Stores the arguments in the order Java passed them.
			/// </summary>
			public AnimationUpdateEventArgs (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, float p1, float p2)
			{
				this.p0 = p0;
				this.p1 = p1;
				this.p2 = p2;
			}

			public global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation P0 {
				get { return p0; }
			}

			public float P1 {
				get { return p1; }
			}

			public float P2 {
				get { return p2; }
			}
		}
		// Java-callable object that relays onAnimationUpdate from Java to the C# Handler, passing
		// the stored sender.
		[global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/ui/animation/DynamicAnimation_OnAnimationUpdateListenerImplementor")]
		internal sealed class IOnAnimationUpdateListenerImplementor : global::Java.Lang.Object, IOnAnimationUpdateListener {

			object sender;

			/// <summary>
			/// Null means no subscriber. Handlers are added and removed with delegate + and -.
			/// </summary>
			public EventHandler<AnimationUpdateEventArgs> Handler;
			/// <summary>
			/// Same two-step creation as the end-listener implementor: StartCreateInstance creates
			/// the Java object, and FinishCreateInstance runs its no-argument constructor.
			/// </summary>
			public IOnAnimationUpdateListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/ui/animation/DynamicAnimation_OnAnimationUpdateListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
			
			/// <summary>
			/// Builds a new AnimationUpdateEventArgs for each call, and only when a handler is
			/// present.
			/// </summary>
			public void OnAnimationUpdate (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, float p1, float p2)
			{
				// The local copy keeps the null check and the call on the same delegate, even if
				// Handler changes between them.
				var __h = Handler;
				if (__h != null)
					__h (sender, new AnimationUpdateEventArgs (p0, p1, p2));
			}

			/// <summary>
			/// Returns true when no handler remains. value must not be null.
			/// </summary>
			internal static bool __IsEmpty (IOnAnimationUpdateListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation.ViewProperty']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty", DoNotGenerateAcw=true)]
		public abstract class ViewProperty : global::Evsanix.DataCapture.Core.UI.Animation.FloatPropertyCompat {
			/// <summary>
			/// new hides the static table inherited from FloatPropertyCompat, so calls resolved
			/// through this type use the DynamicAnimation$ViewProperty Java class rather than the
			/// base class.
			/// </summary>
			internal new static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty", typeof (ViewProperty));

			/// <summary>
			/// Also hides the base class_ref, so lookups made through ViewProperty target the
			/// nested Java class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Marks this abstract wrapper's level for dispatch decisions, as in the outer class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by the runtime and subclasses to wrap an existing Java ViewProperty object.
			/// </summary>
			protected ViewProperty (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Concrete wrapper for Java ViewProperty objects that have no C# subclass, such as the
		// values returned by the static getters. It implements the abstract GetValue and SetValue
		// by calling Java.
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty", DoNotGenerateAcw=true)]
		internal class ViewPropertyInvoker : ViewProperty {

			public ViewPropertyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Has its own table tied to ViewPropertyInvoker, so the runtime treats this type as
			/// the wrapper level when it chooses how to dispatch.
			/// </summary>
			internal new static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty", typeof (ViewPropertyInvoker));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation.ViewProperty']/method[@name='getValue' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
			[Register ("getValue", "(Ljava/lang/Object;)F", "GetGetValue_Ljava_lang_Object_Handler")]
			public override unsafe float GetValue (global::Java.Lang.Object p0)
			{
				// getValue takes a java.lang.Object and returns a Java float.
				const string __id = "getValue.(Ljava/lang/Object;)F";

				// ToLocalJniHandle makes a new local reference for p0 that this method owns, so
				// the method must delete it after the call.
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// InvokeAbstractSingleMethod always dispatches virtually, because the Java
					// method is abstract and has no base implementation to call non-virtually.
					var __rm = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, __args);
					return __rm;
				} finally {
					// Runs even if the Java call throws, so the local reference is never left
					// behind.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation.ViewProperty']/method[@name='setValue' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='float']]"
			[Register ("setValue", "(Ljava/lang/Object;F)V", "GetSetValue_Ljava_lang_Object_FHandler")]
			public override unsafe void SetValue (global::Java.Lang.Object p0, float p1)
			{
				// setValue takes a java.lang.Object and a float and returns nothing.
				const string __id = "setValue.(Ljava/lang/Object;F)V";

				// Like GetValue, this creates a local reference that the finally block must
				// delete.
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					// p1 is passed as a plain float in the second slot.
					__args [1] = new JniArgumentValue (p1);
					// Abstract void dispatch, always virtual.
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Deletes the local reference whether or not the Java call succeeded.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		// The third Register argument names the Invoker type the runtime uses to wrap Java objects
		// that implement this interface.
		[Register ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationEndListener", "", "Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation/IOnAnimationEndListenerInvoker")]
		public interface IOnAnimationEndListener : IJavaObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation.OnAnimationEndListener']/method[@name='onAnimationEnd' and count(parameter)=4 and parameter[1][@type='com.evsanix.datacapture.core.ui.animation.DynamicAnimation'] and parameter[2][@type='boolean'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
			[Register ("onAnimationEnd", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;ZFF)V", "GetOnAnimationEnd_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_ZFFHandler:Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation/IOnAnimationEndListenerInvoker, ValriDex")]
			void OnAnimationEnd (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, bool p1, float p2, float p3);

		}

		// Names IOnAnimationUpdateListenerInvoker as the wrapper for Java implementations, and the
		// method's Register points its handler at that same type.
		[Register ("com/evsanix/datacapture/core/ui/animation/DynamicAnimation$OnAnimationUpdateListener", "", "Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation/IOnAnimationUpdateListenerInvoker")]
		public interface IOnAnimationUpdateListener : IJavaObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.animation']/class[@name='DynamicAnimation.OnAnimationUpdateListener']/method[@name='onAnimationUpdate' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.ui.animation.DynamicAnimation'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
			[Register ("onAnimationUpdate", "(Lcom/evsanix/datacapture/core/ui/animation/DynamicAnimation;FF)V", "GetOnAnimationUpdate_Lcom_evsanix_datacapture_core_ui_animation_DynamicAnimation_FFHandler:Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation/IOnAnimationUpdateListenerInvoker, ValriDex")]
			void OnAnimationUpdate (global::Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation p0, float p1, float p2);

		}
	}

}
