/*
 * String names for events carried by the event broker. The browser redirect name matches the one
 * in BrowserRedirectService's Publishes attribute.
 */
namespace GARVEVEX.Foundation.Comms.Constants
{
    public class CommsEventNames
    {
        public const string CommMessageReceivedEvent    = "DSGF-CommMessageReceived";
        public const string BrowserRedirectEvent        = "DSGF-BrowserRedirect";
        public const string LoginUnsuccessfulEvent      = "DSGF-LoginUnsuccessful";
    }
}
