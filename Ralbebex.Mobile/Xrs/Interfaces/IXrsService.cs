/*
 * Defines the asynchronous XRS command API. It exposes availability flags, one-time setup,
 * cancellation of pending messages, and one method per command, each returning a parsed
 * XrsResponse.
 */
using System.Threading.Tasks;

using Ralbebex.Mobile.Xrs.Source;

namespace Ralbebex.Mobile.Xrs.Interfaces
{
  public interface IXrsService
  {
    bool XrsEnabled { get; }
    bool XrsInstalled { get; }
    bool XrsSupported { get; }

    void Initialize();
    void Cancel();

    Task<XrsResponse> Ping();
    Task<XrsResponse> Activate();
    Task<XrsResponse> ShowHosLogs();
    Task<XrsResponse> Login(string userId, string password);
    Task<XrsResponse> Logout();
  }
}
