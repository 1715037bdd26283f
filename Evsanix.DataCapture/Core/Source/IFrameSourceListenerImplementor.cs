/*
 * Adapts Java frame-source listener callbacks to C# event handlers. The Java side calls the four
 * interface methods, and each one builds the matching EventArgs. It then invokes its handler with
 * the sender given at construction. A handler left null makes that callback do nothing.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Source
{
    /// <summary>
    /// Names the Java class this listener appears as. The same name is passed to
    /// StartCreateInstance below, so both must change together.
    /// </summary>
    [Register("mono/com/evsanix/datacapture/core/source/FrameSourceListenerImplementor")]
    internal sealed class IFrameSourceListenerImplementor : Java.Lang.Object, IFrameSourceListener
    {
        /// <summary>
        /// Passed as the sender to every handler in place of this adapter.
        /// </summary>
        private object sender;

        /// <summary>
        /// Public fields rather than events, so callers combine or remove delegates on them
        /// directly.
        /// </summary>
        public EventHandler<FrameOutputEventArgs> OnFrameOutputHandler;
        public EventHandler<ObservationStartedEventArgs> OnObservationStartedHandler;
        public EventHandler<ObservationStoppedEventArgs> OnObservationStoppedHandler;
        public EventHandler<StateChangedEventArgs> OnStateChangedHandler;

        public IFrameSourceListenerImplementor(object sender) : base(
            Android.Runtime.JNIEnv.StartCreateInstance("mono/com/evsanix/datacapture/core/source/FrameSourceListenerImplementor", "()V"),
            JniHandleOwnership.TransferLocalRef)
        {
            // Completes construction of the Java object with the no-argument signature, and relies
            // on Handle already set by the base call.
            Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "()V");
            this.sender = sender;
        }

        public void OnFrameOutput(IFrameSource source, Evsanix.DataCapture.Core.Data.IFrameData frame)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            var handler = OnFrameOutputHandler;
            if (handler != null)
                handler (this.sender, new FrameOutputEventArgs (source, frame));
        }

        public void OnObservationStarted(IFrameSource source)
        {
            var handler = OnObservationStartedHandler;
            if (handler != null)
                handler (this.sender, new ObservationStartedEventArgs (source));
        }

        public void OnObservationStopped(IFrameSource source)
        {
            var handler = OnObservationStoppedHandler;
            if (handler != null)
                handler (this.sender, new ObservationStoppedEventArgs (source));
        }

        public void OnStateChanged(IFrameSource source, FrameSourceState newState)
        {
            var handler = OnStateChangedHandler;
            if (handler != null)
                handler (this.sender, new StateChangedEventArgs (source, newState));
        }

        internal static bool __IsEmpty(IFrameSourceListenerImplementor value)
        {
            // True only when all four handlers are null, and value itself must not be null.
            return value.OnFrameOutputHandler == null && value.OnObservationStartedHandler == null && value.OnObservationStoppedHandler == null && value.OnStateChangedHandler == null;
        }
    }
}
