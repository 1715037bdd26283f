using System;
using Android.OS;

namespace GARVEVEX.Foundation.Core.Droid.Events
{
    /// <summary>
    /// Raised by a service connection when it connects or disconnects; Binder is the binder the
    /// service handed over (the last one, on disconnect).
    /// </summary>
    public class ServiceConnectionEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }
}
