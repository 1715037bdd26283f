/*
 * Wraps the connectivity plugin's shared current instance to report whether the device is online
 * and over which link type, and relays the plugin's connectivity-type changes to subscribers as a
 * plain StatusChanged event.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Interfaces;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace Ralbebex.Mobile.Communication.Services
{
    public class NetworkService : INetworkService
    {
        private const string CONNECTION_TYPE_WIFI = "wifi";
        private const string CONNECTION_TYPE_CELLULAR = "cellular";
        private const string CONNECTION_TYPE_OTHER = "other";

        public event EventHandler StatusChanged;

        public NetworkService()
        {
            CrossConnectivity.Current.ConnectivityTypeChanged += Current_ConnectivityTypeChanged;
        }

        private void Current_ConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            // The plugin's sender is passed on rather than this service, and the change details in
            // the plugin's arguments are dropped, so listeners must re-query the properties below.
            StatusChanged?.Invoke(sender, new EventArgs());
        }

        public bool IsConnected => CrossConnectivity.Current.IsConnected;

        public bool IsWifi => CrossConnectivity.Current.ConnectionTypes.Contains(ConnectionType.WiFi);

        public bool IsMobile => CrossConnectivity.Current.ConnectionTypes.Contains(ConnectionType.Cellular);

        /// <summary>
        /// WiFi is checked first, so a device listing both WiFi and cellular reports "wifi"; with
        /// neither listed it reports "other".
        /// </summary>
        public string CurrentConnectionType =>
            IsWifi ? CONNECTION_TYPE_WIFI :
            IsMobile ? CONNECTION_TYPE_CELLULAR :
            CONNECTION_TYPE_OTHER;

        public string GetConnectionStatusInfo()
        {
            string getStringStatus(bool status) => status ? "T" : "F";

            // For example, connected over WiFi only, this yields "IsConnected: T | IsWifi: T |
            // IsMobile: F".
            return $"IsConnected: {getStringStatus(IsConnected)} " +
                   $"| IsWifi: {getStringStatus(IsWifi)} " +
                   $"| IsMobile: {getStringStatus(IsMobile)}";
        }

        public Task<bool> IsHostReachable(string host)
        {
            // Gives up after 5000 milliseconds (five seconds).
            return CrossConnectivity.Current.IsReachable(host, msTimeout: 5000);
        }
    }
}
