/*
 * An IXrsManager that does nothing: it reports XRS as unsupported, not installed and not
 * initialized, never connects, and answers every message with an empty string.
 */
using System;

using Ralbebex.Mobile.Xrs.Interfaces;

namespace Ralbebex.Mobile.Xrs.Services
{
  public class StubXrsManager : IXrsManager
  {
    public bool XrsSupported => false;
    public bool XrsInstalled => false;
    public bool IsInitialized => false;

    public bool Initialize(Action postConnectAction)
    {
      return false;
    }

    public string SendMessage(string msg)
    {
      // XrsResponse turns this empty reply into NoResponseFromXrs with the text "No response from
      // XRS".
      return string.Empty;
    }
  }
}
