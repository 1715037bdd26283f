/*
 * Wraps a single WirelessResponseCodes value for events that report a code.
 */
using System;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Events
{
    public class ErrorCodeEventArgs : EventArgs
    {
        public WirelessResponseCodes ErrorCode { get; set; }

		public ErrorCodeEventArgs(WirelessResponseCodes code)
        {
            ErrorCode = code;
		}
    }
}
