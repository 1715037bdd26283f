/*
 * Wraps the Java NativeBrush class, a brush defined by a fill color, a stroke color and a float
 * stroke width. The public constructor creates a new Java instance from those three values. The
 * getters and the equals, hashCode and toString overrides each forward a non-virtual JNI call to
 * that instance and convert the result. Because equality and hashing come from Java, two separate
 * managed wrappers compare equal whenever the Java objects do.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush", DoNotGenerateAcw=true)]
	public sealed class NativeBrush : global::Java.Lang.Object {

		/// <summary>
		/// Class handle taken from the static peer members. It hides the base member of the same
		/// name.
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
			// The class is sealed, so the static class handle always matches the instance's class
			// and no per-instance class reference is needed.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this peer takes ownership of
		/// it.
		/// </summary>
		internal NativeBrush (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']/constructor[@name='NativeBrush' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor'] and parameter[3][@type='float']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;F)V", "")]
		public unsafe NativeBrush (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? fillColor, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? strokeColor, float strokeWidth) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java object is already bound to this peer, creating another one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// The three argument slots must stay in the order of the constructor signature: fill,
			// stroke, width.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// Null colors become zero handles, which Java receives as null.
			__args [0] = new JniArgumentValue ((fillColor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fillColor).Handle);
			__args [1] = new JniArgumentValue ((strokeColor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) strokeColor).Handle);
			__args [2] = new JniArgumentValue (strokeWidth);
			// Passes the runtime type along with the signature and arguments; the result is a
			// local reference to the new Java object.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;F)V", ((object) this).GetType (), __args);
			// The peer takes ownership of that local reference before construction finishes.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes creation with the same signature and arguments used for the start step.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;F)V", this, __args);
		}

		/// <summary>
		/// Binds this managed type to its Java class name; every member call is resolved through
		/// it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush", typeof (NativeBrush));

		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? FillColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']/method[@name='getFillColor' and count(parameter)=0]"
			[Register ("getFillColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "")]
			get {
				const string __id = "getFillColor.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
				// The id string joins the method name and JNI signature; null means no arguments.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// The wrapper takes over the returned local reference; a zero handle from Java
				// comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? StrokeColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']/method[@name='getStrokeColor' and count(parameter)=0]"
			[Register ("getStrokeColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "")]
			get {
				const string __id = "getStrokeColor.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe float StrokeWidth {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']/method[@name='getStrokeWidth' and count(parameter)=0]"
			[Register ("getStrokeWidth", "()F", "")]
			get {
				const string __id = "getStrokeWidth.()F";
				// Single is the JNI float type, so the value comes back as a C# float without
				// conversion.
				var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public override sealed unsafe bool Equals (global::Java.Lang.Object? obj)
		{
			const string __id = "equals.(Ljava/lang/Object;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument is sent as a Java null, so the result depends on the Java equals
			// method.
			__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']/method[@name='hashCode' and count(parameter)=0]"
		[Register ("hashCode", "()I", "")]
		public override sealed unsafe int GetHashCode ()
		{
			const string __id = "hashCode.()I";
			// Uses Java hashCode so hashing stays consistent with the Java-based Equals above.
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.style']/class[@name='NativeBrush']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "")]
		public override sealed unsafe string ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Reads the Java string into a managed string and frees the returned local reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
