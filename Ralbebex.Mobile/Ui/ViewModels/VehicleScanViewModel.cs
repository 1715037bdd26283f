/*
 * Lets the driver type or scan a vehicle id and store it in the driver options. LoadData records
 * the current id as the starting value. Submit then picks one of three paths. While a trip is in
 * progress, a changed id is refused with a warning and rolled back. An empty id needs a yes/no
 * confirmation before it is saved. Otherwise the id is saved straight away. Saving invokes
 * OnSubmit with the id and pops back a page.
 */
using System;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Core;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class VehicleScanViewModel : MlxViewModel
    {
        public VehicleScanViewModel()
        {
            SubmitButtonCommand = new Command(Submit);
        }

        [Unity.Dependency]
        public IDriverOptionsService DriverOptionsService { get; set; }

        #region Bindable Entries

        public string VehicleIdDescription
        {
            get => "VehicleScan_VehicleLabel";
        }

        public string VehicleId { get; set; }

        #endregion

        public Command SubmitButtonCommand { get; set; }

        private string OriginalVehicleId { get; set; }

        public Action<string> OnSubmit { get; internal set; }

        public string VehicleIdPlaceHolderText
        {
            get => "VehicleScan_VehicleLabel";
        }

        public void LoadData()
        {
            var opts = Container.Resolve<IDriverOptionsService>().GetDriverOptions();
            // A missing id becomes an empty string, so VehicleId and OriginalVehicleId start from
            // the same non-null value.
            VehicleId = opts.VehicleId ?? "";
            OriginalVehicleId = VehicleId;
        }

        private async void Submit(object obj)
        {
            // Only a changed id is refused mid-trip. Resubmitting the original id falls through to
            // the other branches.
            if (IsTripInProgress && OriginalVehicleId != VehicleId)
            {
                var dialog = new WarningDialog();
                dialog.Message = "ScanRoute_CannotChangeVehicle";
                dialog.OnOk = RestoreVehicleId;
                dialog.Show();
            }
            else if (String.IsNullOrEmpty(VehicleId))
            {
                var dialog = new YesNoDialog();
                dialog.Message = "VehicleScan_NoVehicleId";
                // Saving proceeds only if the user confirms. Otherwise nothing is stored and the
                // page stays open.
                dialog.OnOk = SaveVehicleSelection;
                dialog.Show();
            }
            else
            {
                SaveVehicleSelection();
            }
        }

        private void SaveVehicleSelection()
        {
            // Reads fresh options and sets only VehicleId, so other stored driver options are kept
            // as they were.
            var opts = DriverOptionsService.GetDriverOptions();

            opts.VehicleId = VehicleId;

            DriverOptionsService.SaveDriverOptions(opts);
            

            // The callback receives the saved id, which may be empty when the user confirmed an
            // empty entry.
            OnSubmit?.Invoke(VehicleId);
            Navigation.PopAsync();          // Back to main page
        }

        private void RestoreVehicleId()
        {
            Device.BeginInvokeOnMainThread(() => // UWP crash with hamburger menu
            {
                VehicleId = OriginalVehicleId;
                // Raised by hand because the VehicleId setter does not notify, so the entry would
                // otherwise keep showing the rejected text.
                OnPropertyChanged(nameof(VehicleId));
            });
        }

        private bool IsTripInProgress
        {
            get
            {
                // Resolved on every read. When no route can be resolved, the trip counts as not in
                // progress.
                var route = Resolver.Resolve<IRoute>();
                return route != null && route.IsTripInProgress;
            }
        }

        private void CancelChange()
        {
            VehicleId = OriginalVehicleId;
            OnPropertyChanged(nameof(VehicleId));
            return;
        }
    }
}
