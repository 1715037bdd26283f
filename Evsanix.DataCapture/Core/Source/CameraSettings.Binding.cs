/*
 * Binds a Java camera-settings class to managed code through JNI. Each property accessor and the
 * two property-bag methods build a key from the method name and JNI signature, put their arguments
 * in a stack array, and call the Java method nonvirtually through the shared _members table.
 * Managed nulls are passed as Java nulls, and returned Java references are wrapped and owned by
 * the managed side. A wrapper gets its Java object in one of two ways: the public constructors
 * create a new Java instance, and the handle constructor adopts an existing reference.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Module.Source;

namespace Evsanix.DataCapture.Core.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraSettings']"
	[Register ("com/evsanix/datacapture/core/source/CameraSettings", DoNotGenerateAcw = true)]
	public sealed partial class CameraSettings : Java.Lang.Object
	{
		/// <summary>
		/// Per-type table that resolves the Java class and caches method IDs by their key strings.
		/// Every member below dispatches through it, using the same class path as the Register
		/// attribute.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/CameraSettings", typeof (CameraSettings));

		/// <summary>
		/// Handle of the Java class held by _members, returned as ThresholdClass so the runtime
		/// resolves members against this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer tells the base class
		/// whether it takes ownership of javaReference.
		/// </summary>
		internal CameraSettings (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraSettings']/constructor[@name='CameraSettings' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CameraSettings ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached to this wrapper, no second instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// JNI signature of the no-argument constructor: an empty parameter list and V for the
			// void return.
			const string __id = "()V";
			try {
				// StartCreateInstance yields a local reference to the new Java object, and
				// SetHandle binds it to this wrapper and takes ownership of that local reference.
				// Only then does FinishCreateInstance complete construction, so these three calls
				// must keep this order.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);

				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraSettings']/constructor[@name='CameraSettings' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraSettings']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;)V", "")]
		public unsafe CameraSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings impl)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null impl is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (impl == null ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);

				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		public unsafe float MaxFrameRate {
			[Register ("getMaxFrameRate", "()F", "")]
			get {
				// The key is the Java method name and its JNI signature joined by a dot; ()F means
				// no arguments and a float result.
				const string __id = "getMaxFrameRate.()F";
				try {
				  // A nonvirtual call goes straight to the getter declared on this Java class,
				  // with no lookup of overrides.
				  return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setMaxFrameRate", "(F)V", "")]
			set {
				const string __id = "setMaxFrameRate.(F)V";
				try {
					// The one-slot argument array lives on the stack only for this call, and the
					// float is passed by value.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		public unsafe VideoResolution PreferredResolution {
			[Register ("getPreferredResolution", "()Lcom/evsanix/datacapture/core/source/VideoResolution;", "")]
			get {
				const string __id = "getPreferredResolution.()Lcom/evsanix/datacapture/core/source/VideoResolution;";
				try {
					// The Java result arrives as a local reference; TransferLocalRef lets the
					// returned VideoResolution wrapper own and release it.
					return global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Source.VideoResolution> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setPreferredResolution", "(Lcom/evsanix/datacapture/core/source/VideoResolution;)V", "")]
			set {
				const string __id = "setPreferredResolution.(Lcom/evsanix/datacapture/core/source/VideoResolution;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Setting null passes a Java null to the setter rather than throwing here.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		public unsafe bool ShouldPreferSmoothAutoFocus {
			[Register ("getShouldPreferSmoothAutoFocus", "()Z", "")]
			get {
				const string __id = "getShouldPreferSmoothAutoFocus.()Z";
				try {
				  return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setShouldPreferSmoothAutoFocus", "(Z)V", "")]
			set {
				const string __id = "setShouldPreferSmoothAutoFocus.(Z)V";
				// (Z)V means one boolean argument and a void result.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		public unsafe float ZoomFactor {
			[Register ("getZoomFactor", "()F", "")]
			get {
				const string __id = "getZoomFactor.()F";
				try {
				  return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setZoomFactor", "(F)V", "")]
			set {
				const string __id = "setZoomFactor.(F)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraSettings']/method[@name='getProperty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getProperty", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
		internal unsafe Java.Lang.Object GetPropertyInternal (string name)
		{
			// The name is copied into a new Java string local reference, which the outer finally
			// deletes whether or not the Java call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				const string __id = "getProperty.(Ljava/lang/String;)Ljava/lang/Object;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					// A Java null result becomes a null managed object, which GetProperty<T> and
					// TryGetProperty treat as a missing property.
					return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/class[@name='CameraSettings']/method[@name='setProperty' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("setProperty", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
		internal unsafe void SetPropertyInternal (string name, Java.Lang.Object value)
		{
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Two slots in declaration order: the name string, then the value reference, with
				// null passed as a Java null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				const string __id = "setProperty.(Ljava/lang/String;Ljava/lang/Object;)V";
				try {
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}
	}
}
