/*
 * Binds a Java listener interface whose one callback reports a view's new width, height and screen
 * orientation as integers.
 */
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI {
	/// <java-name>com/evsanix/datacapture/core/ui/DataCaptureViewListener</java-name>
	[Register ("com/evsanix/datacapture/core/ui/DataCaptureViewListener", "", "Evsanix.DataCapture.Core.UI.IDataCaptureViewListenerInvoker")]
	public interface IDataCaptureViewListener : IJavaObject {

		/// <summary>
		/// JNI signature (III)V means three int arguments and a void return.
		/// </summary>
		[Register ("onSizeChanged", "(III)V", "GetOnSizeChanged_IIIHandler:Evsanix.DataCapture.Core.UI.IDataCaptureViewListenerInvoker, ValriDex")]
		void OnSizeChanged (int width, int height, int screenOrientation);

	}

}
