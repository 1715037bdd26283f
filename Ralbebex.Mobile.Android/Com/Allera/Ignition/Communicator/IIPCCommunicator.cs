/*
 * Binder-based contract that sends one string command to a bound service and returns its reply.
 */
using System;

namespace Com.Allera.Ignition.Communicator
{
    public interface IIPCCommunicator : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
    {
        string SendCommandToServer(string @params);
    }
}
