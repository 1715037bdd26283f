/*
 * Payload for a request and response body pair passed along with a message event.
 */
using System;

namespace GARVEVEX.Foundation.Comms.Events
{
    public class MessageEventArgs:EventArgs
    {
        /// <summary>
        /// This constructor leaves IsValid false and MessageId null. The two-argument one instead
        /// marks the message valid, clears TrustException and gives it a fresh GUID string as its
        /// id.
        /// </summary>
        public MessageEventArgs()
        {
        }

        public MessageEventArgs(string reqBody, string respBody)
        {
            IsValid = true;
            MessageId = Guid.NewGuid().ToString();
            RequestBody = reqBody;
            ResponseBody = respBody;
            TrustException = false;
            
        }

        public string MessageId { get; set; }
        public bool IsValid { get; set; }
        public string RequestBody { get; set; }
        public string ResponseBody { get; set; }
        public bool TrustException { get; set; }
    }
}
