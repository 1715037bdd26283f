/*
 * Collects connection diagnostics. It subscribes to connectivity-type changes in its constructor
 * and records the UTC time of the last connect and disconnect, plus the last detected connection
 * type. The communicator's queue size is read on demand, and ExceptionAbbreviated is only a
 * settable property here.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Interfaces;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System.Diagnostics;

namespace Ralbebex.Mobile.Communication.Services
{
    public class AdditionalInfoService : IAdditionalInfoService
    {
        public AdditionalInfoService()
        {
            // The handler is attached to the plugin's shared Current instance, and nothing in this
            // class detaches it.
            CrossConnectivity.Current.ConnectivityTypeChanged += Current_ConnectivityTypeChanged;
        }

        [Dependency]
        public IPlatformSpecificService PlatformSpecificService { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public INetworkService NetworkService { get; set; }

        [Dependency]
        public ICommunicator Comm { get; set; }

        public string LastTimeDisconnected
        {
            get;
            set;
        }

        public string LastTimeConnected
        {
            get;
            set;
        }

        public string LastDetectedType
        {
            get;
            set;
        }

        /// <summary>
        /// Read live from the communicator on every access; it is nullable because the
        /// communicator's count is nullable.
        /// </summary>
        public int? QueueSize
        {
            get { return Comm.MessageQueueCount; }
        }

        public string ExceptionAbbreviated
        {
            get;
            set;
        }

        /// <summary>
        /// Connected or disconnected is decided by NetworkIsConnected at the time of the event, not
        /// from the event arguments. A disconnect updates only LastTimeDisconnected, so
        /// LastDetectedType keeps the previous type.
        /// </summary>
        private void Current_ConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            Logger.Debug("ConnectivityTypeChange event");
            if (PlatformSpecificService.NetworkIsConnected())
            {
                LastTimeConnected = DateTimeUtil.UtcNowString();
                // NetworkService is null-checked, so the recorded type becomes null if that
                // service is absent.
                LastDetectedType = NetworkService?.CurrentConnectionType;
            }
            else
            {
                LastTimeDisconnected = DateTimeUtil.UtcNowString();
            }
        }
    }
}
