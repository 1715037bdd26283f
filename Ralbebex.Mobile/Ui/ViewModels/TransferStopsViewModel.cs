/*
 * Runs the NFC stop transfer screen in Send or Receive mode. IsReadyForStopTransfer checks NFC
 * support and state before the screen is used. On appearing, the screen pauses polling and
 * registers itself as the transfer service callback before it starts sending or receiving. On
 * disappearing, it reverses those steps. The service calls back into OnTransferStopsComplete or
 * OnReceivedStops, and both end by completing the transfer and popping the page.
 * _pollingStatusChanged pairs each pause with one restore, and WasPolling records whether polling
 * has to be restarted.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Unity;
using Xamarin.Forms;

using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Ui.Dialogs;

using Ralbebex.Mobile.Communication.Interfaces;

using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;

using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

using Ralbebex.Mobile.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class TransferStopsViewModel : MlxViewModel, ITransferStopsServiceCallback
    {
        [Unity.Dependency]
        public ITransferStopsService TransferStopsService { get; set; }

        public TransferStopsMode TransferStopsMode { get; set; }
        public List<Stop> StopsToTransfer { get; set; }
        public bool OperationPending { get; set; } = true;

        public string MessageAreaText { get; set; }
        public string StopCountLabel { get; set; }
        public string StopCount { get; set; }
        public string InfoLabelLeft { get; set; }
        public string InfoLabelRight { get; set; }

        public string ProgressBarText { get; set; }
        public bool ProgressIsVisible { get; set; }
        public double Progress { get; set; }
        public Thickness InfoPadding { get; set; }

        public Color InfoBackColor { get; set; }
        private bool WasPolling { get; set; }

        private bool _pollingStatusChanged;

        /// <summary>
        /// Checks that NFC is enabled and supported
        /// </summary>
        /// <returns>True if we're ready for the stop transfer</returns>
		public bool IsReadyForStopTransfer()
        {
            // Returns true only when NFC is both supported and enabled. Every other path shows a
            // dialog and returns false.
            bool result = false;

            string title = (TransferStopsMode == TransferStopsMode.Receive ? "TransferStops_ReceiveTitle" : "TransferStops_Title");
            if (TransferStopsService.DeviceSupportsNFC())
            {
                if (TransferStopsService.NFCEnabled())
                {
                    result = true;
                }
                else
                {
                    Logger.Warning("Need to enable NFC for stop transfer");
                    ConfirmationDialog enableNFCPrompt = new ConfirmationDialog
                    {
                        Title = title,
                        Message = "TransferStops_EnableNFC",
                        OnOk = () =>
                        {
                            // Accepting only asks the platform to enable NFC; this call has
                            // already returned false, so readiness must be checked again.
                            TransferStopsService.PlatformSpecificEnableNFC();
                        }
                    };
                    enableNFCPrompt.Show();
                }
            }
            else
            {
                AlertDialog nfcNotSupported = new AlertDialog
                {
                    Title = title,
                    Message = "TransferStops_NFCNotSupported"
                };
                nfcNotSupported.Show();
            }
            return result;
        }
        
        public void ViewOnAppearing()
        {
            // Polling is paused and the callback registered before the transfer starts, so the
            // service's callbacks reach this instance.
            DisablePolling();
            SubscribeToNFC();

            if (TransferStopsMode == TransferStopsMode.Send)
            {
                StopCountLabel = Localization.GetString("TransferStops_StopsToSendCountLabel");
                // Send mode needs StopsToTransfer to be set before the page appears.
                StopCount = StopsToTransfer.Count.ToString();
                MessageAreaText = Localization.GetString("TransferStops_SendPrompt");
                TransferStopsService.TransferStops(StopsToTransfer);
            }
            else
            {
                StopCountLabel = Localization.GetString("TransferStops_ReceivedStopsCountLabel");
                StopCount = "";
                MessageAreaText = Localization.GetString("TransferStops_ReceivePrompt");
                TransferStopsService.ReceiveStops();
            }
        }

        public void ViewOnDisappearing()
        {
            UnsubscribeFromNFC();
            EnablePolling();
        }

		protected void EnablePolling()
        {
            // Only undoes a pause that DisablePolling made, and restarts polling only if it was
            // running before.
            if (_pollingStatusChanged)
            {
                if (WasPolling)
                {
                    Logger.Information("Restarting polling after stop transfer");
                    Container.Resolve<IPollService>().StartPolling();
                    WasPolling = false;
                }

                _pollingStatusChanged = false;
            }
        }

        /// <summary>
        /// Need to stop polling for this operation to succeed
        /// </summary>
        protected void DisablePolling()
        {
            // The guard keeps a second appearance from stopping again and overwriting WasPolling
            // with false.
            if (!_pollingStatusChanged)
            {
                // StopPolling's result records whether polling was active, so EnablePolling can
                // restore it.
                WasPolling = Container.Resolve<IPollService>().StopPolling();
                Logger.Information("Disabling polling for stop transfer. WasPolling = " + WasPolling);
                _pollingStatusChanged = true;
            }
        }

        /// <summary>
        /// Register to receive Stop Transfer callbacks
        /// </summary>
        protected void SubscribeToNFC()
        {
            TransferStopsService.Callback = this;
            // The NFC screen is shown only for sending; receiving hides it.
            if (TransferStopsMode == TransferStopsMode.Send)
            {
                TransferStopsService.OnDisplayNFCScreen();
            }
            else
            {
                TransferStopsService.OnHideNFCScreen();
            }
        }

        public void NavigateBackwards()
        {
            // Completes the transfer with the service before popping the page on the main thread.
            TransferStopsService.CompleteTransferStops();
            Navigation.PopAsyncOnMainThread(); 
        }

        protected void UnsubscribeFromNFC()
        {
            // Clearing the callback stops later service callbacks reaching a page that has left.
            TransferStopsService.Callback = null;
            TransferStopsService.OnHideNFCScreen();
        }

        public void OnTransferStopsComplete()
        {
            YesNoDialog successTransferPrompt = new YesNoDialog
            {
                Title = "TransferStops_Title",
                Message = "TransferStops_SuccessfulTransferPrompt"
            };
            // Only a Yes marks the sent stops as transferred out, reports the feature and leaves
            // the page. Declining keeps the screen open.
            successTransferPrompt.OnOk = () =>
            {
                Resolver.Resolve<IRoutingService>().SetTransferredOutForStops(this.StopsToTransfer);
                Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.StopsReceivedWrapup);
                NavigateBackwards();
            };
            successTransferPrompt.Show();
        }

        /// <summary>
        /// Receiving needs no confirmation here and goes straight back.
        /// </summary>
        public void OnReceivedStops()
        {
            NavigateBackwards();
        }
    }
}
