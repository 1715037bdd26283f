/*
 * Received text message data: subject, body and TStamp, all strings and all null until set.
 */
using System;

namespace Ralbebex.Mobile.Core.Events
{
    public class  TextMessageReceivedEventArgs : EventArgs
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public string TStamp { get; set; }
    }
}
