/*
 * A managed object exposed to Java as a deserializer listener. Java calls its four callbacks, and
 * each callback raises the matching managed EventHandler, passing the sender given at construction
 * and a new event-args object holding the three callback arguments. The handlers are public
 * delegate fields, so subscribers combine them with += and -=. A callback that has no subscriber
 * does nothing. __IsEmpty reports whether any handler is still attached.
 */
using System;
using Android.Runtime;
using Java.Interop;

using Evsanix.DataCapture.Core.Json;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Source.Serialization;

/// <summary>
/// Registers the Java class name under which the constructor creates the peer instance.
/// </summary>
[global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListenerImplementor")]
internal sealed class IFrameSourceDeserializerListenerImplementor : global::Java.Lang.Object, IFrameSourceDeserializerListener {
	/// <summary>
	/// Passed as the sender argument of every event this listener raises. It is stored as given and
	/// never checked.
	/// </summary>
	object sender;

	/// <summary>
	/// Creates the Java instance through its no-argument constructor in two steps.
	/// StartCreateInstance allocates the object and hands its local reference to the base with
	/// TransferLocalRef, so the base takes ownership. FinishCreateInstance then runs the Java
	/// constructor after the managed peer is attached to that handle.
	/// </summary>
	public IFrameSourceDeserializerListenerImplementor (object sender)
		: base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
	{
		global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
		this.sender = sender;
	}

	/// <summary>
	/// A public field rather than an event. Several handlers chain into one multicast delegate and
	/// run in the order they were added.
	/// </summary>
	public EventHandler<CameraSettingsDeserializationFinishedEventArgs>? OnCameraSettingsDeserializationFinishedHandler;

	public void OnCameraSettingsDeserializationFinished (FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.CameraSettings? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		// Copying the field into a local first means that if a handler is removed between the null
		// check and the call, the local still holds a non-null delegate to invoke.
		EventHandler<CameraSettingsDeserializationFinishedEventArgs> handled = OnCameraSettingsDeserializationFinishedHandler;
		if (handled != null)
			handled (this.sender, new CameraSettingsDeserializationFinishedEventArgs (p0, p1, p2));
	}

	public EventHandler<CameraSettingsDeserializationStartedEventArgs>? OnCameraSettingsDeserializationStartedHandler;

	/// <summary>
	/// Started counterpart of the callback above. It raises only
	/// OnCameraSettingsDeserializationStartedHandler, built the same way.
	/// </summary>
	public void OnCameraSettingsDeserializationStarted (FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.CameraSettings? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		EventHandler<CameraSettingsDeserializationStartedEventArgs> handled = OnCameraSettingsDeserializationStartedHandler;
		if (handled != null)
			handled (this.sender, new CameraSettingsDeserializationStartedEventArgs (p0, p1, p2));
	}

	public EventHandler<FrameSourceDeserializationFinishedEventArgs>? OnFrameSourceDeserializationFinishedHandler;

	/// <summary>
	/// Raised when Java reports a frame source finished. P1 of the args is the IFrameSource passed
	/// in.
	/// </summary>
	public void OnFrameSourceDeserializationFinished (FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.IFrameSource? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		EventHandler<FrameSourceDeserializationFinishedEventArgs> handled = OnFrameSourceDeserializationFinishedHandler;
		if (handled != null)
			handled (this.sender, new FrameSourceDeserializationFinishedEventArgs (p0, p1, p2));
	}

	public EventHandler<FrameSourceDeserializationStartedEventArgs>? OnFrameSourceDeserializationStartedHandler;

	/// <summary>
	/// With no subscriber the callback returns without creating an args object.
	/// </summary>
	public void OnFrameSourceDeserializationStarted (FrameSourceDeserializer? p0, global::Evsanix.DataCapture.Core.Source.IFrameSource? p1, global::Evsanix.DataCapture.Core.Json.JsonValue? p2)
	{
		EventHandler<FrameSourceDeserializationStartedEventArgs> handled = OnFrameSourceDeserializationStartedHandler;
		if (handled != null)
			handled (this.sender, new FrameSourceDeserializationStartedEventArgs (p0, p1, p2));
	}

	/// <summary>
	/// Returns true only when all four handler fields are null. For example, with just
	/// OnFrameSourceDeserializationStartedHandler set, it returns false.
	/// </summary>
	internal static bool __IsEmpty (IFrameSourceDeserializerListenerImplementor value)
	{
		return value.OnCameraSettingsDeserializationFinishedHandler == null && value.OnCameraSettingsDeserializationStartedHandler == null && value.OnFrameSourceDeserializationFinishedHandler == null && value.OnFrameSourceDeserializationStartedHandler == null;
	}
}
