// Stand-in for Plugin.Connectivity: the network state of this machine, from its network interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType { Cellular, WiFi, Desktop, Wimax, Other, Bluetooth }

    public class ConnectivityTypeChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
        public IEnumerable<ConnectionType> ConnectionTypes { get; set; }
    }

    public interface IConnectivity
    {
        event EventHandler<ConnectivityTypeChangedEventArgs> ConnectivityTypeChanged;
        bool IsConnected { get; }
        IEnumerable<ConnectionType> ConnectionTypes { get; }
        Task<bool> IsReachable(string host, int msTimeout = 5000);
    }
}

namespace Plugin.Connectivity
{
    public class ConnectivityImplementation : IConnectivity
    {
        public ConnectivityImplementation()
        {
            NetworkChange.NetworkAddressChanged += (s, e) =>
                ConnectivityTypeChanged?.Invoke(this, new ConnectivityTypeChangedEventArgs { IsConnected = IsConnected, ConnectionTypes = ConnectionTypes });
        }

        public event EventHandler<ConnectivityTypeChangedEventArgs> ConnectivityTypeChanged;

        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();

        /// <summary>The type a device reports for each of the machine's links that is up (a phone's is WiFi or Cellular); null: the interface's own type.</summary>
        public ConnectionType? DeviceLinkType { get; set; }

        public IEnumerable<ConnectionType> ConnectionTypes =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => DeviceLinkType ?? (n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionType.WiFi
                    : n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionType.Desktop : ConnectionType.Other))
                .Distinct().ToList();

        /// <summary>Pings the host (a name or an address) once.</summary>
        public async Task<bool> IsReachable(string host, int msTimeout = 5000)
        {
            try
            {
                using (var ping = new Ping())
                    return (await ping.SendPingAsync(host, msTimeout)).Status == IPStatus.Success;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; set; } = new ConnectivityImplementation();
    }
}
