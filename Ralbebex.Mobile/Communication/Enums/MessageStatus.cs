/*
 * Lists message processing states as sequential codes from NotSet (0) to Queued (5).
 */
using System;

namespace Ralbebex.Mobile.Communication.Enums
{
    /// <summary>
    /// Message processing status
    /// </summary>
    [Flags]
    public enum MessageStatus
    {
        NotSet = 0,
        ReadyToSend = 1,
        Sent = 2,
        Received = 3,
        Processed = 4,
        Queued = 5
    }
}
