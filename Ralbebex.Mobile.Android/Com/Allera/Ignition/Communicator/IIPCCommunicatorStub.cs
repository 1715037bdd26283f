using System;

namespace Com.Allera.Ignition.Communicator
{
    /// <summary>
    /// The service side of the companion app's IPC interface, and the client's way in: the binder
    /// the companion app's service hands over is its communicator.
    /// </summary>
    public abstract class IIPCCommunicatorStub : global::Android.OS.Binder, IIPCCommunicator
    {
        /// <summary>
        /// The communicator behind a binder; null when the binder is not one.
        /// </summary>
        public static IIPCCommunicator AsInterface(global::Android.OS.IBinder obj)
        {
            return obj as IIPCCommunicator;
        }

        public global::Android.OS.IBinder AsBinder()
        {
            return this;
        }

        public abstract string SendCommandToServer(string @params);
    }
}
