/*
 * Reports device connectivity: host reachability, connected state and connection type, a status
 * text, and a StatusChanged event raised when the status changes.
 */
using System.Threading.Tasks;
using System;
namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface INetworkService
    {
        Task<bool> IsHostReachable(string host);
        bool IsConnected { get; }
        bool IsWifi { get; }
        bool IsMobile { get; }
        string CurrentConnectionType { get; }
        event EventHandler StatusChanged;
        string GetConnectionStatusInfo();
    }
}
