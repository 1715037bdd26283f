/*
 * Lists the vehicle assets from the configuration and stores the user's choice in the driver
 * options. LoadData keeps only assets flagged as vehicles. AcceptSelections saves the selection
 * and, on success, runs the route-entry check with navigation to the root page.
 * SaveVehicleSelection is public and virtual-friendly, so a subclass such as the change view model
 * can save first and then act on VehicleKey. CanSelectPreviousVehicle decides whether picking the
 * already-stored vehicle counts as success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Messages;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Ui.Core;
using Unity;
using Ralbebex.Mobile.Ui.Helpers;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class VehicleSelectViewModel : MlxViewModel
    {
        public List<SyncResponseAsset> VehicleSelections;

        [Unity.Dependency]
        public IDatabaseService DbService { get; set; }

        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        [Unity.Dependency]
        public IEventUtil EventUtil { get; set; }

        /// <summary>
        /// Holds the key of the vehicle saved by the last successful SaveVehicleSelection call, and
        /// null otherwise. The change view model sends it with its change request.
        /// </summary>
        protected string VehicleKey { get; set; }

        // Set this to false to disable the option to select the previously selected vehicle
        public bool CanSelectPreviousVehicle { get; set; } = true;

        public int MaxSelectionCount
        {
            get => 1;
        }

        public void ScanCompleted(object sender, EventArgs e)
        {
            if (sender is Entry entry && !string.IsNullOrEmpty(entry.Text))
            {
                var code = entry.Text;
            }
        }

        public void LoadData()
        {
            // The list is rebuilt on each call, so repeated loads do not duplicate entries. If the
            // configuration has no asset list, the list stays empty.
            VehicleSelections = new List<SyncResponseAsset>();
            var assets = Config.Assets.Asset;
            if (assets != null)
            {
                foreach (var asset in assets)
                {
                    if (asset.IsVehicle)
                    {
                        VehicleSelections.Add(asset);
                    }
                }
            }
        }

        public virtual async Task<VehicleSelectStatus> AcceptSelections(List<SyncResponseAsset> vehicles)
        {
            var status = SaveVehicleSelection(vehicles);

            if (status == VehicleSelectStatus.Success)
            {
                var routeUtil = new RouteUtil(this.Container);
                // Runs only on success. A missing or duplicate selection returns its status
                // without navigating.
                await routeUtil.Check2020RouteEntryOption(this, navigateToRoot: true);
            }

            return status;
        }

        /// <summary>
        /// Extracted from the AcceptSelections method to allow a sub-class to call seperately.
        /// </summary>
        /// <param name="vehicles">A list of SyncResponseAssets, but expects only 1 vehicle.</param>
        public VehicleSelectStatus SaveVehicleSelection(List<SyncResponseAsset> vehicles)
        {
            var driverOptionsSvc = Resolver.Resolve<IDriverOptionsService>();
            var driverOptions = driverOptionsSvc.GetDriverOptions();

            var status = VehicleSelectStatus.NoVehicleSelected;
            // Cleared first so a failed or empty selection never leaves the key of an earlier
            // success behind.
            VehicleKey = null;

            if (vehicles.Count > 0)
            {
                var vehicle = vehicles[0]; // Expects only a single selection at this time
                // With CanSelectPreviousVehicle true, any vehicle is accepted. When it is false, a
                // vehicle whose key equals the stored key yields SameAsCurrentVehicle and leaves
                // the stored id and key unchanged.
                if (CanSelectPreviousVehicle || driverOptions.VehicleKey != vehicle.Key)
                {
                    VehicleKey = vehicle.Key;
                    driverOptions.VehicleId = vehicle.AssetId;
                    driverOptions.VehicleKey = vehicle.Key;
                    status = VehicleSelectStatus.Success;
                }
                else
                {
                    status = VehicleSelectStatus.SameAsCurrentVehicle;
                }
            }
            else
            {
                // An empty selection clears both the stored id and the stored key, and the status
                // stays NoVehicleSelected.
                driverOptions.VehicleId = null;
                driverOptions.VehicleKey = null;

                Logger.Warning("No vehicle selected");
            }

            // The options are written back in every case, including the duplicate case where
            // nothing in them was changed.
            driverOptionsSvc.SaveDriverOptions(driverOptions);
            return status;
        }
    }
}
