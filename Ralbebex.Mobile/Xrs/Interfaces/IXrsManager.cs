/*
 * Defines the low-level XRS channel: it reports whether XRS is available, connects once with an
 * optional callback, then exchanges single string messages synchronously.
 */
using System;

namespace Ralbebex.Mobile.Xrs.Interfaces
{
  public interface IXrsManager
  {
    bool XrsSupported { get; }
    bool XrsInstalled { get; }

    bool IsInitialized { get; }

    bool Initialize(Action postConnectAction);
    string SendMessage(string msg);
  }
}
