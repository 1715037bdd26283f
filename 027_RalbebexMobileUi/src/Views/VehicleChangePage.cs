using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Core.Interfaces;
using System.Text;
using Unity;
using Xamarin.Forms;
using GARVEVEX.Foundation.Logging.Interfaces;
using Ralbebex.Mobile.Core.Logging;
using GARVEVEX.Foundation.Localization;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Dvir.Models;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Communication.Models;

namespace Ralbebex.Mobile.Ui.Views
{
  public class VehicleChangePage : VehicleSelectPage
  {
    public VehicleChangePage(VehicleChangeViewModel viewModel) : base(viewModel)
    {
      Title = Localization.GetString("VehicleChange_Heading");
    }

    /// <summary>
    /// Same selection flow as VehicleSelectPage, but it also warns when the chosen vehicle is the
    /// one already in use; the status is still returned unchanged for callers.
    /// </summary>
    protected override async Task<VehicleSelectStatus> ProcessVehicleSelection()
    {
      VehicleSelectStatus selectStatus = await base.ProcessVehicleSelection();

      if (selectStatus == VehicleSelectStatus.SameAsCurrentVehicle)
      {
        Alert("VehicleSelect_AlreadySelectedWarning");
      }

      return selectStatus;
    }
  }
}
