/*
 * Wraps a Java overlay class for .NET, so that calls on this managed object run the matching Java
 * methods through JNI. Every member follows the same path. It looks up a Java method in the shared
 * `_members` table by a "name.signature" key, packs the arguments into a `JniArgumentValue` array
 * on the stack, and sends a null managed reference as `IntPtr.Zero`. It then makes the call and
 * wraps any returned local reference so the wrapper owns it. Each string argument becomes a Java
 * string that is deleted in a `finally` block. The public `FromJson`, `UpdateFromJson`,
 * `GetProperty` and `SetProperty` in the other part of this class call the internal methods here,
 * converting exceptions and boxed numbers.
 */
using System;
using Android.Runtime;
using Evsanix.DataCapture.Core.UI.Style;
using Evsanix.DataCapture.Core.UI.Viewfinder;
using Evsanix.DataCapture.Core.UI;
using System.Runtime.CompilerServices;
using Java.Interop;
using System.Reflection;
using Java.Lang;
using Evsanix.DataCapture.Barcode.Capture;

namespace Evsanix.DataCapture.Barcode.UI.Overlay
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay", DoNotGenerateAcw=true)]
	public sealed partial class BarcodeCaptureOverlay : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Overlay.IDataCaptureOverlay {

		/// <summary>
		/// The JNI class handle for this Java class comes from the `_members` table, so it is
		/// looked up once and shared by all calls.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the `Java.Lang.Object` base the same member table, so base-class JNI calls resolve
		/// against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Along with `ThresholdType`, tells the base class which Java class and managed type this
		/// wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. `transfer` says whether this wrapper takes over
		/// the reference and must release it.
		/// </summary>
		internal BarcodeCaptureOverlay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The `__id` strings below are keys into this table. The part after the dot is the JNI
		/// signature, which must match the Java method exactly or the lookup fails at run time.
		/// </summary>
		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay", typeof (BarcodeCaptureOverlay));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/constructor[@name='BarcodeCaptureOverlay' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.internal.module.ui.NativeBarcodeCaptureOverlay']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/barcode/internal/module/ui/NativeBarcodeCaptureOverlay;)V", "")]
		internal unsafe BarcodeCaptureOverlay (global::Com.Evsanix.Datacapture.Barcode.Internal.Module.UI.NativeBarcodeCaptureOverlay impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already bound to this object, no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// The single argument is the native implementation object; a null `impl` reaches the
			// Java constructor as Java null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
			// Passing `this.GetType()` lets the Java instance be allocated for the actual managed
			// type rather than always for this class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/ui/NativeBarcodeCaptureOverlay;)V", this.GetType (), __args);
			// The new local reference becomes this object's handle before the Java constructor
			// runs, so the constructor already finds the managed object bound to its instance.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/internal/module/ui/NativeBarcodeCaptureOverlay;)V", this, __args);
		}

		/// <summary>
		/// Each get and set calls the Java getter or setter nonvirtually, so the value always lives
		/// on the Java side and nothing is cached here.
		/// </summary>
		public unsafe global::Evsanix.DataCapture.Core.UI.Style.Brush Brush {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='getBrush' and count(parameter)=0]"
			[Register ("getBrush", "()Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
			get {
				const string __id = "getBrush.()Lcom/evsanix/datacapture/core/ui/style/Brush;";
				// No arguments, so `null` is passed in place of an argument array.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// `TransferLocalRef` makes the returned wrapper own the Java local reference; a
				// Java null comes back as null.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Style.Brush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='setBrush' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.style.Brush']]"
			[Register ("setBrush", "(Lcom/evsanix/datacapture/core/ui/style/Brush;)V", "")]
			set {
				const string __id = "setBrush.(Lcom/evsanix/datacapture/core/ui/style/Brush;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Casting to `Java.Lang.Object` is how the JNI handle of the brush is read; a null
				// brush is sent to Java as null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		public static unsafe global::Evsanix.DataCapture.Core.UI.Style.Brush DefaultBrush {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='defaultBrush' and count(parameter)=0]"
			[Register ("defaultBrush", "()Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
			get {
				const string __id = "defaultBrush.()Lcom/evsanix/datacapture/core/ui/style/Brush;";
				// Called on the Java class with no instance, which is why `StaticMethods` is used
				// here rather than `InstanceMethods`.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Style.Brush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe bool ShouldShowScanAreaGuides {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='getShouldShowScanAreaGuides' and count(parameter)=0]"
			[Register ("getShouldShowScanAreaGuides", "()Z", "")]
			get {
				const string __id = "getShouldShowScanAreaGuides.()Z";
				// A Java boolean comes back directly as a .NET `bool`, so no reference needs
				// wrapping or releasing.
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='setShouldShowScanAreaGuides' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setShouldShowScanAreaGuides", "(Z)V", "")]
			set {
				const string __id = "setShouldShowScanAreaGuides.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The `bool` is passed by value as a Java boolean; no local reference is created.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		public unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder Viewfinder {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='getViewfinder' and count(parameter)=0]"
			[Register ("getViewfinder", "()Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;", "")]
			get {
				const string __id = "getViewfinder.()Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The result is wrapped as the `IViewfinder` interface, so callers see only the
				// interface and not the concrete Java class.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='setViewfinder' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.viewfinder.Viewfinder']]"
			[Register ("setViewfinder", "(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V", "")]
			set {
				const string __id = "setViewfinder.(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// `value` is typed as an interface, so it must also be a `Java.Lang.Object` to
				// have a handle; any other implementation makes this cast throw
				// `InvalidCastException`.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.capture.BarcodeCapture'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJson", "(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;", "")]
		internal static unsafe BarcodeCaptureOverlay FromJsonInternal (global::Evsanix.DataCapture.Barcode.Capture.BarcodeCapture mode, string jsonData)
		{
			// A Java string local reference is created from `jsonData`. The `finally` block
			// deletes it even when the Java call throws.
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "fromJson.(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				__args [1] = new JniArgumentValue (native_jsonData);
				// A Java exception raised while parsing surfaces here as a managed exception. The
				// public `FromJson` rethrows it as an `ArgumentException` that keeps the message.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.UI.Overlay.BarcodeCaptureOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the local reference stops repeated calls from filling the JNI local
				// reference table.
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='getProperty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getProperty", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
		internal unsafe global::Java.Lang.Object GetPropertyInternal (string name)
		{
			// The name is sent as a Java string and released in `finally`, just as the JSON is in
			// `FromJsonInternal`.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				const string __id = "getProperty.(Ljava/lang/String;)Ljava/lang/Object;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The result stays a raw `Java.Lang.Object`. The public `GetProperty` turns a Java
				// `Integer` or `Float` into a .NET `int` or `float`: a stored Integer 5 becomes
				// the boxed int 5, and any other object is returned as is.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.capture.BarcodeCapture'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView']]"
		[Register ("newInstance", "(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;", "")]
		public static unsafe BarcodeCaptureOverlay Create (global::Evsanix.DataCapture.Barcode.Capture.BarcodeCapture barcodeCapture, global::Evsanix.DataCapture.Core.UI.DataCaptureView view)
		{
			// Maps to the Java `newInstance` factory. The one-argument `Create` calls this with a
			// null view, which reaches Java as a null `DataCaptureView`.
			const string __id = "newInstance.(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((barcodeCapture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) barcodeCapture).Handle);
			__args [1] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			// A static call, so a caller needs no existing overlay; the returned local reference
			// is owned by the new wrapper.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.UI.Overlay.BarcodeCaptureOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='setProperty' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("setProperty", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
		internal unsafe void SetPropertyInternal (string name, global::Java.Lang.Object value)
		{
			// Only the name needs a Java string of its own. The value is already a Java object,
			// because the public `SetProperty` boxes an `int` or `float` into `Java.Lang.Integer`
			// or `Java.Lang.Float` and throws for any other type before this point.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				const string __id = "setProperty.(Ljava/lang/String;Ljava/lang/Object;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				// A null value would be sent as Java null, but the public `SetProperty` rejects
				// null before it gets here.
				__args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay']/method[@name='updateFromJson' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("updateFromJson", "(Ljava/lang/String;)V", "")]
		internal unsafe void UpdateFromJsonInternal (string jsonData)
		{
			// Changes the existing Java object in place rather than creating a new overlay.
			// Failures are rethrown by the public `UpdateFromJson` as `ArgumentException`.
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "updateFromJson.(Ljava/lang/String;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_jsonData);
				// Nonvirtual, like the other instance calls, so the Java method declared on this
				// class runs.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay.Companion']"
		[Register ("com/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay$Companion", DoNotGenerateAcw=true)]
		internal sealed partial class Companion : global::Java.Lang.Object {

			/// <summary>
			/// The nested class keeps its own `_members` table, keyed to the Java `$Companion`
			/// class, so its method keys never resolve against the outer class.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base class the companion's table, which keeps its JNI calls on the
			/// companion class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Uses the companion's class handle, not the outer overlay's.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the nested managed type that matches the companion class.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java companion object; there is no way to create one from .NET.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The "$Companion" name is the JNI name of the Java nested class. It must match
			/// exactly for the class lookup to succeed.
			/// </summary>
			internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay$Companion", typeof (BarcodeCaptureOverlay.Companion));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay.Companion']/method[@name='defaultBrush' and count(parameter)=0]"
			[Register ("defaultBrush", "()Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
			public unsafe global::Evsanix.DataCapture.Core.UI.Style.Brush DefaultBrush ()
			{
				// Reaches `defaultBrush` as an instance method on the companion object, unlike the
				// outer static `DefaultBrush`, which calls it on the overlay class itself.
				const string __id = "defaultBrush.()Lcom/evsanix/datacapture/core/ui/style/Brush;";
				// Dispatch is nonvirtual on this companion instance, with no arguments.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Style.Brush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay.Companion']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.capture.BarcodeCapture'] and parameter[2][@type='java.lang.String']]"
			[Register ("fromJson", "(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.UI.Overlay.BarcodeCaptureOverlay FromJson (global::Evsanix.DataCapture.Barcode.Capture.BarcodeCapture mode, string jsonData)
			{
				// Does the same marshalling as `FromJsonInternal` but calls through the companion
				// instance. It also lacks the `ArgumentException` conversion of the public
				// `FromJson`, so a failure surfaces as whatever exception the call raises.
				IntPtr native_jsonData = JNIEnv.NewString (jsonData);
				try {
					const string __id = "fromJson.(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;";
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					__args [1] = new JniArgumentValue (native_jsonData);
					// An instance call, so `this` must be a live companion wrapper with a valid
					// handle.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.UI.Overlay.BarcodeCaptureOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The Java string is released whether the call returns or throws.
					JNIEnv.DeleteLocalRef (native_jsonData);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.ui.overlay']/class[@name='BarcodeCaptureOverlay.Companion']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.barcode.capture.BarcodeCapture'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView']]"
			[Register ("newInstance", "(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.UI.Overlay.BarcodeCaptureOverlay NewInstance (global::Evsanix.DataCapture.Barcode.Capture.BarcodeCapture mode, global::Evsanix.DataCapture.Core.UI.DataCaptureView view)
			{
				// Same signature as the outer `Create`, but called on the companion instance; a
				// null `mode` or `view` is sent to Java as null.
				const string __id = "newInstance.(Lcom/evsanix/datacapture/barcode/capture/BarcodeCapture;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)Lcom/evsanix/datacapture/barcode/ui/overlay/BarcodeCaptureOverlay;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				__args [1] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// The returned overlay's local reference is handed to the wrapper made by
				// `GetObject`, which then owns it.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.UI.Overlay.BarcodeCaptureOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}
	}
}
