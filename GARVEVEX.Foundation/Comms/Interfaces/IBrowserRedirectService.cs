/*
 * Contract for publishing a redirect URI string to BrowserRedirectEvent subscribers.
 * BrowserRedirectService is the implementation the registrar registers.
 */
using System;
using GARVEVEX.Foundation.Comms.Events;

namespace GARVEVEX.Foundation.Comms.Interfaces
{
    public interface IBrowserRedirectService
    {
        event EventHandler<BrowserRedirectEventArgs> BrowserRedirectEvent;

        void PublishUri(string uriString);
    }
}
