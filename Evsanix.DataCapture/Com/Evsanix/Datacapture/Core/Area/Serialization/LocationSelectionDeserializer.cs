/*
 * Lets managed code drive a Java location-selection deserializer through JNI. Every member looks
 * up a Java method by its name-and-signature string in the shared static _members table and calls
 * it non-virtually on this object's Java handle, then wraps any returned reference as a managed
 * object. The parameterless constructor creates a new Java instance, while the internal handle
 * constructor wraps one that already exists. LocationSelectionFromJson turns JSON text into a
 * location selection. Warnings and _getAndResetLastLocationSelection read state that the Java
 * object keeps between calls.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Area;

namespace Com.Evsanix.Datacapture.Core.Area.Serialization {
	/// <summary>
	/// <para>Deserializer for location selection.</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/area/serialization/LocationSelectionDeserializer", DoNotGenerateAcw=true)]
	public sealed class LocationSelectionDeserializer : global::Java.Lang.Object {
		/// <summary>
		/// Returns the JNI class handle held by _members; `new` hides the base class member of the
		/// same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class this type's member table, so inherited JNI calls resolve against
		/// this Java class rather than java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, names the Java class and managed type this wrapper binds,
		/// for the runtime's peer bookkeeping.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal LocationSelectionDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.area.serialization']/class[@name='LocationSelectionDeserializer']/constructor[@name='LocationSelectionDeserializer' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LocationSelectionDeserializer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle may already be set when the runtime builds this wrapper for a Java object
			// that exists; returning early avoids creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Creation is split around SetHandle, so the wrapper is bound to the new Java object
			// before FinishCreateInstance completes construction; TransferLocalRef hands the local
			// reference to the wrapper.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Built once per type from the Java class name and managed type; every constructor,
		/// property and method here dispatches through it.
		/// </summary>
		internal static readonly JniPeerMembers _members =             new XAPeerMembers ("com/evsanix/datacapture/core/area/serialization/LocationSelectionDeserializer", typeof (LocationSelectionDeserializer));

		public unsafe global::System.Collections.Generic.IList<string> Warnings {
			[Register ("getWarnings", "()Ljava/util/List;", "")]
			get {
				// The Java list is wrapped as IList<string> rather than copied element by element;
				// the trailing `!` only silences the nullable warning and adds no runtime check.
				const string __id = "getWarnings.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Takes no arguments and wraps the returned Java LocationSelection as ILocationSelection;
		/// any reset of stored state happens inside the Java method.
		/// </summary>
		[Register ("_getAndResetLastLocationSelection", "()Lcom/evsanix/datacapture/core/area/LocationSelection;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Area.ILocationSelection _getAndResetLastLocationSelection ()
		{
			const string __id = "_getAndResetLastLocationSelection.()Lcom/evsanix/datacapture/core/area/LocationSelection;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.ILocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		[Register ("locationSelectionFromJson", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/area/LocationSelection;", "")]
		public unsafe global::Evsanix.DataCapture.Core.Area.ILocationSelection LocationSelectionFromJson (string? jsonData)
		{
			// A null jsonData is passed on as a Java null reference; otherwise a new Java string
			// local reference is made and must be released.
			IntPtr native_jsonData = JNIEnv.NewString (jsonData);
			try {
				const string __id = "locationSelectionFromJson.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/area/LocationSelection;";
				// One stack slot is enough for the single string argument; it lives only for this
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_jsonData);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Area.ILocationSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Runs even if the Java call throws, so the string's local reference is never left
				// behind.
				JNIEnv.DeleteLocalRef (native_jsonData);
			}
		}

	}
}
