/*
 * Four event-argument types, one for each listener callback, each holding the three values passed
 * to that callback: the deserializer, the camera settings or frame source involved, and a JSON
 * value. The constructor stores each reference as given, with no checks and no copies, so a null
 * argument reaches subscribers as null. After construction the values can only be read, through
 * P0, P1 and P2.
 */
using System;
using Evsanix.DataCapture.Core.Json;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Source.Serialization;

/// <summary>
/// Carries the arguments of the camera-settings finished callback. It has the same shape as the
/// started variant but is a separate type, so each callback gets its own EventHandler&lt;T&gt;.
/// </summary>
public class CameraSettingsDeserializationFinishedEventArgs : global::System.EventArgs {

	public CameraSettingsDeserializationFinishedEventArgs (FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.CameraSettings p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
	{
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
	}

	/// <summary>
	/// The backing fields have no setters, so a subscriber cannot change the arguments that other
	/// subscribers see.
	/// </summary>
	FrameSourceDeserializer p0;
	public FrameSourceDeserializer P0 {
		get { return this.p0; }
	}

	global::Evsanix.DataCapture.Core.Source.CameraSettings p1;
	public global::Evsanix.DataCapture.Core.Source.CameraSettings P1 {
		get { return this.p1; }
	}

	global::Evsanix.DataCapture.Core.Json.JsonValue p2;
	public global::Evsanix.DataCapture.Core.Json.JsonValue P2 {
		get { return this.p2; }
	}
}

/// <summary>
/// Same layout as the finished variant, raised for the camera-settings started callback.
/// </summary>
public class CameraSettingsDeserializationStartedEventArgs : global::System.EventArgs {

	public CameraSettingsDeserializationStartedEventArgs (FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.CameraSettings p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
	{
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
	}

	FrameSourceDeserializer p0;
	public FrameSourceDeserializer P0 {
		get { return this.p0; }
	}

	global::Evsanix.DataCapture.Core.Source.CameraSettings p1;
	public global::Evsanix.DataCapture.Core.Source.CameraSettings P1 {
		get { return this.p1; }
	}

	global::Evsanix.DataCapture.Core.Json.JsonValue p2;
	public global::Evsanix.DataCapture.Core.Json.JsonValue P2 {
		get { return this.p2; }
	}
}

/// <summary>
/// P1 here is an IFrameSource rather than CameraSettings, matching the frame-source callbacks.
/// </summary>
public class FrameSourceDeserializationFinishedEventArgs : global::System.EventArgs {

	public FrameSourceDeserializationFinishedEventArgs (FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.IFrameSource p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
	{
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
	}

	FrameSourceDeserializer p0;
	public FrameSourceDeserializer P0 {
		get { return this.p0; }
	}

	global::Evsanix.DataCapture.Core.Source.IFrameSource p1;
	public global::Evsanix.DataCapture.Core.Source.IFrameSource P1 {
		get { return this.p1; }
	}

	global::Evsanix.DataCapture.Core.Json.JsonValue p2;
	public global::Evsanix.DataCapture.Core.Json.JsonValue P2 {
		get { return this.p2; }
	}
}

/// <summary>
/// Arguments of the frame-source started callback, stored and exposed exactly as in the finished
/// variant.
/// </summary>
public class FrameSourceDeserializationStartedEventArgs : global::System.EventArgs {

	public FrameSourceDeserializationStartedEventArgs (FrameSourceDeserializer p0, global::Evsanix.DataCapture.Core.Source.IFrameSource p1, global::Evsanix.DataCapture.Core.Json.JsonValue p2)
	{
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
	}

	FrameSourceDeserializer p0;
	public FrameSourceDeserializer P0 {
		get { return this.p0; }
	}

	global::Evsanix.DataCapture.Core.Source.IFrameSource p1;
	public global::Evsanix.DataCapture.Core.Source.IFrameSource P1 {
		get { return this.p1; }
	}

	global::Evsanix.DataCapture.Core.Json.JsonValue p2;
	public global::Evsanix.DataCapture.Core.Json.JsonValue P2 {
		get { return this.p2; }
	}
}
