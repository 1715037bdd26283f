/*
 * Event data carrying the wireless response code of a stop sequence commit; the code is fixed at
 * construction.
 */
using System;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Events
{
    public class StopSequenceCommitEventArgs : System.EventArgs
    {
        public WirelessResponseCodes ResponseCode { get; }

        public StopSequenceCommitEventArgs(WirelessResponseCodes code) => ResponseCode = code;
    }
}
