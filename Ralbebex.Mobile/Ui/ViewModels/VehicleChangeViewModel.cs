using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Messages;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Core;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
	/// <summary>
	/// The Vehicle change removes the ability to deselect a previously selected vehicle or
	/// the ability for the user to select the same vehicle
	/// </summary>
	public class VehicleChangeViewModel : VehicleSelectViewModel
	{
        public VehicleChangeViewModel()
        {
            // With this off, choosing the vehicle already held in driver options gives
            // SameAsCurrentVehicle instead of Success.
            CanSelectPreviousVehicle = false;
        }

        public override async Task<VehicleSelectStatus> AcceptSelections(List<SyncResponseAsset> vehicles)
        {
            // Driver options are saved before the change request is sent, so they hold the new
            // vehicle even if the request fails.
            var status = SaveVehicleSelection(vehicles);
            if (status == VehicleSelectStatus.Success)
            {
                SetBusy(true, Localization.GetString("VehicleChange_SyncBusy"));
                // VehicleKey was just set by SaveVehicleSelection and is non-null only on Success.
                await (Resolver.Resolve<IRoutingService>()).SendVehicleChangeRequest(VehicleKey);

                await Navigation.PopAsync(); // Back to main page.
            }

            return status;
        }
    }
}
