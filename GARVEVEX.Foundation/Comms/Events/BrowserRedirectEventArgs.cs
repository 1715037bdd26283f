/*
 * Event payload carrying the URI string that BrowserRedirectService publishes to
 * BrowserRedirectEvent subscribers.
 */
using System;

namespace GARVEVEX.Foundation.Comms.Events
{
    public class BrowserRedirectEventArgs : EventArgs
    {
        public string UriString { get; set; }
    }
}
