/*
 * Carries the error message and numeric result code of a failed authentication ticket request.
 */
using System;

using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Events
{
  public class AuthTicketUnsuccessfulEventArgs : EventArgs
  {
    public string ErrMsg { get; set; }
    public int ResCode { get; set; }

    public AuthTicketUnsuccessfulEventArgs(string errMsg, WirelessResponseCodes res)
    {
      ErrMsg = errMsg;
      // Stored as an int, so INVALID_PASSWORD becomes 6.
      ResCode = (int)res;
    }
  }
}
