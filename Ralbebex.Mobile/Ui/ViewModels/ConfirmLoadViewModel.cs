using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// View model for ConfirmLoad
    /// </summary>
    public class ConfirmLoadViewModel: MlxViewModel
    {
        public int SuccesfulScanCount
        {
            get
            {
                return successfulScanCount;
            }
            set
            {
                if (value != successfulScanCount)
                {
                    successfulScanCount = value;
                    OnPropertyChanged();
                }
            }
        }

        public int UnsuccesfulScanCount
        {
            get
            {
                return unsuccessfulScanCount;
            }
            set
            {
                if (value != unsuccessfulScanCount)
                {
                    unsuccessfulScanCount = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The counters are shown only in Count mode, while the Automatic and Manual modes still
        /// update them.
        /// </summary>
        public bool IsCountVisible => Config.ConfirmLoad == Mobile.Core.Enums.ConfirmLoadMode.Count;

        /// <summary>
        /// The route object being passed in for the current operation
        /// </summary>
        [Unity.Dependency]
        public IRoute Route { get; set; }

        /// <summary>
        /// True if this is an ad hoc depot, False if route-built
        /// </summary>
        public bool IsAdHocDepot { get; set; } = false;

        // Maybe we don't need it to be this generic, but doing so for safety
        protected Dictionary<string, int> alreadyScanned = new Dictionary<string, int>();
        /// <summary>
        /// Stop Util instance.
        /// </summary>
        protected StopUtil StopUtil => _stopUtil ?? (_stopUtil = Resolver.Resolve<StopUtil>());

        /// <summary>
        /// List of expected barcodes
        /// </summary>
        protected Dictionary<string, int> BarcodesOnRoute { get; set; }

        int successfulScanCount;
        int unsuccessfulScanCount;
        StopUtil _stopUtil;

        /// <summary>
        /// Loads data needed for the page
        /// </summary>
        public void LoadData()
        {
            // Maps each expected barcode to how many times it may be scanned; VerifyBarcode needs
            // it set before the first scan.
            BarcodesOnRoute = Resolver.Resolve<IReconcileService>().GetConfirmLoadBarcodes();
            SetBusy(false);
        }

        /// <summary>
        /// Checks barcode for value and tries to verify it
        /// </summary>
        /// <param name="barcode">Barcode</param>
        public void HandleBarcode(string barcode)
        {
            if (string.IsNullOrEmpty(barcode))
                return;

            if (Config.ParseLineNumbers)
            {
                // A barcode whose line number cannot be parsed becomes null and counts as an
                // unsuccessful scan.
                barcode = T2020BarcodeParser.ParseLineNumber(barcode)?.LineNumber;
            }

            if (barcode == null)
                UnsuccessfulScan();
            else if (alreadyScanned.ContainsKey(barcode) && alreadyScanned[barcode] >= BarcodesOnRoute[barcode])
            {
                var dlg = new AlertDialog()
                {
                    Message = "ConfirmLoad_AlreadyScanned",
                    MessageData = barcode,
                    PlayBadBeep = true
                };
                dlg.Show();
            }
            else if (VerifyBarcode(barcode))
            {
                Resolver.Resolve<IPlatformSpecificService>().GoodBeep();
                // In Automatic mode, the first good scan is enough to bring up the done prompt.
                SuccesfulScanCount++;

                // Mode is automatic
                if (Config.ConfirmLoad == Mobile.Core.Enums.ConfirmLoadMode.Automatic)
                {
                    OnDone();
                }
            }
            else
                UnsuccessfulScan();
        }

        protected bool VerifyBarcode(string barcode)
        {
            // Both unknown barcodes and barcodes already scanned up to their expected count are
            // rejected. For example, with an expected count of 2, a third scan returns false.
            if (!BarcodesOnRoute.ContainsKey(barcode))
                return false;

            if (alreadyScanned.ContainsKey(barcode))
            {
                if (alreadyScanned[barcode] < BarcodesOnRoute[barcode])
                    alreadyScanned[barcode] += 1;
                else
                    return false;
            }
            else
            {
                alreadyScanned.Add(barcode, 1);
            }
   
            return true;
        }
        public void UnsuccessfulScan()
        {
            Resolver.Resolve<IPlatformSpecificService>().BadBeep();
            UnsuccesfulScanCount++;
        }

        #region Commands
        /// <summary>
        /// This will trigger the Barcode INput dialog, get the entered text and
        /// trigger the HandleBarcode() method with that input.
        /// </summary>
        internal void EnterBarcode()
        {
            var dialog = new BarcodeInputDialog()
            {
                Title = "ItemList_EnterBarcode",
                OkText = "Common_Confirm",
                OnOk = texts => {
                    // Typed barcodes go through the same checks as scanned ones; only the first
                    // field of the dialog is used.
                    HandleBarcode(texts[0]);
                }
            };
            dialog.Show();
        }

        /// <summary>
        /// This is connected to the DONE button.  If the mode is Automatic, It will 
        /// verify and adjust the route's StartDepot accordingly.
        /// Manual and Count modes just use this button as a mechanism to change
        /// the Route status to InProgress.
        /// </summary>
        internal void OnDone()
        {
            if (IsAdHocDepot)
            {
                VerifyConfirmLoadDone(() => OnAdHocDepotDone());
            }
            else
            {
                VerifyConfirmLoadDone(async () => await OnStartDepotDone());
            }
        }

        private void VerifyConfirmLoadDone(Action onVerify)
        {
            // If there have been no scan attempts, warn the user, otherwise just confirm they want to be done
            if (SuccesfulScanCount == 0)
            {
                var dlg = new YesNoDialog()
                {
                    Message = "ConfirmLoad_DoneWarning",
                    OnOk = onVerify
                };
                dlg.Show();
            }
            else
            {
                var dlg = new YesNoDialog()
                {
                    Message = "ConfirmLoad_DoneConfirm",
                    OnOk = onVerify
                };
                dlg.Show();
            }
        }

        /// <summary>
        /// Save the time and counts, update the StartDepot to inprogress, return to the Stops page
        /// </summary>
        private async Task OnStartDepotDone()
        {
            Stop depot = Route.ServicedTrip.StartDepot;
            IRoutingService routingService = Resolver.Resolve<IRoutingService>();

            // Once the depot is complete, return to the stop list
            void onSuccess()
            {
                Navigation.ReturnToPage<StopListPage>();
            }

            await UpdateRouteConfirmLoadInfo();
            // If completing the depot fails, this resets ConfirmLoadTime to the default value,
            // undoing the time written by UpdateRouteConfirmLoadInfo.
            await StopUtil.SetComplete(depot, onSuccess, null, () => { Route.ConfirmLoadTime = default(DateTime); }, false);
        }

        private async void OnAdHocDepotDone()
        {
            await UpdateRouteConfirmLoadInfo();
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Saves time of day and stats about confirm load before it is sent to server.
        /// </summary>
        /// <returns>awaitable task in case the caller cares about it.</returns>
        private async Task UpdateRouteConfirmLoadInfo()
        {
            // Save the updated route
            SetBusy(true);
            // The time and counters are stored on the route before it is saved, so the depot
            // completion that follows sees them.
            Route.ConfirmLoadTime = DateTime.Now;
            Route.ConfirmLoadSuccCount = SuccesfulScanCount;
            Route.ConfirmLoadUnsuccCount = UnsuccesfulScanCount;
            await Task.Run(() =>
            {
                Resolver.Resolve<IRoutingService>().SaveRoute(Route as Routing.Model.Models.Route);
            });
            SetBusy(false);
        }
        #endregion
    }
}
