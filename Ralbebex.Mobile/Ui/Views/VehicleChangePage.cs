/*
 * A vehicle selection page under a change heading. It reuses the base selection flow and warns
 * when the chosen vehicle is already the current one.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Core.Interfaces;
using System.Text;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Ui.Views
{
  public class VehicleChangePage : VehicleSelectPage
  {
    public VehicleChangePage(VehicleChangeViewModel viewModel) : base(viewModel)
    {
      Title = Localization.GetString("VehicleChange_Heading");
    }

    protected override async Task<VehicleSelectStatus> ProcessVehicleSelection()
    {
      VehicleSelectStatus selectStatus = await base.ProcessVehicleSelection();

      // The warning is shown in addition to the result; the status is still returned unchanged to
      // the caller.
      if (selectStatus == VehicleSelectStatus.SameAsCurrentVehicle)
      {
        Alert("VehicleSelect_AlreadySelectedWarning");
      }

      return selectStatus;
    }
  }
}
