/*
 * Default transfer-stops service with no transfer capability. NFC is reported as unsupported and
 * disabled, the screen and enable hooks do nothing, and the properties are plain storage.
 */
namespace Ralbebex.Mobile.Routing.Interfaces
{
    using System.Collections.Generic;
    using Ralbebex.Mobile.Routing.Model.Models;

    // Base class for Android, iOS and UWP to implement specifics of transferring stops between drivers
    public class DefaultTransferStopsService : ITransferStopsService
    {
        public bool DeviceSupportsNFC()
        {
            return false;
        }

        public bool NFCEnabled()
        {
            return false;
        }

        public void OnDisplayNFCScreen()
        {
        }

        public void OnHideNFCScreen()
        {
        }

        public void PlatformSpecificEnableNFC()
        {
        }

        public string MessageToTransfer { get; set; }

        public ITransferStopsServiceCallback Callback { get; set; }

        /// <summary>
        /// Returns without sending anything or invoking the callback, so no transfer or receive
        /// completes through this implementation.
        /// </summary>
        public void TransferStops(List<Stop> stopList)
        {
            return;
        }

        public void ReceiveStops()
        {
            return;
        }

        public void CompleteTransferStops()
        {
            return;
        }

    }
}
