/*
 * Declares stop transfer over NFC. Callers check device support and enablement, show and hide the
 * NFC screen, and then send or receive stops. Completion comes back through the settable Callback,
 * whose two methods signal a finished transfer or received stops.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface ITransferStopsService
    {
        bool DeviceSupportsNFC();

        bool NFCEnabled();

        void OnDisplayNFCScreen();

        void OnHideNFCScreen();

        void PlatformSpecificEnableNFC();

        void TransferStops(List<Stop> stopList);

        void ReceiveStops();

        void CompleteTransferStops();

        string MessageToTransfer { get; set; }

        ITransferStopsServiceCallback Callback { get; set; }
    }

    public interface ITransferStopsServiceCallback
    {
        void OnTransferStopsComplete();

        void OnReceivedStops();
    }
}
