/*
 * A scannable select-list page of vehicles taken from the view model, with each SyncResponseAsset
 * wrapped as a row labelled by its Key. Accepting collects the chosen vehicles and passes them to
 * the view model's AcceptSelections. The resulting status is returned from a virtual method so
 * subclasses can react to it. The constructor loads data before InitializeList, because the list
 * is built from VehicleSelections on first read.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Core.Interfaces;
using System.Collections.Generic;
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
  public class VehicleSelectPage : SelectListPageBase
  {
    private List<SelectListItem> _selectListItems;

    public VehicleSelectViewModel ViewModel { get { return (VehicleSelectViewModel)XViewModel; } }

    public override List<SelectListItem> SelectListItems
    {
      get
      {
        if (_selectListItems == null)
        {
          _selectListItems = BuildList();
        }
        return _selectListItems;
      }
    }

    public VehicleSelectPage(VehicleSelectViewModel viewModel) : base(viewModel)
    {
      // Marks the page as scannable; a barcode with no matching row is reported through
      // AlertItemNotFound.
      IsScannablePage = true;

      viewModel.LoadData();
      Title = Localization.GetString("VehicleSelect_Heading");
      InitializeList();
    }

    public override int MaxSelectionCount
    {
      get
      {
        return ViewModel.MaxSelectionCount;
      }
    }

    public override void AlertItemNotFound(string barcode)
    {
      // The unmatched barcode is formatted into the localized message, with the page title as the
      // alert title.
      Alert(Localization.Format("VehicleSelect_BarcodeNotFound", barcode), Title);
    }

    protected List<SelectListItem> BuildList()
    {
      List<SyncResponseAsset> vehicleSelections = ViewModel.VehicleSelections;

      List<SelectListItem> selectListItems = new List<SelectListItem>();

      vehicleSelections.ForEach((vehicleSelection) =>
      {
        selectListItems.Add(new VehicleSelectListItem(vehicleSelection));
      });

      return selectListItems;
    }

    protected async override void AcceptSelections()
    {
      // The status is discarded here; subclasses react to it by overriding ProcessVehicleSelection
      // instead.
      await ProcessVehicleSelection();
    }

    protected virtual async Task<VehicleSelectStatus> ProcessVehicleSelection()
    {
      // This status is returned, after an alert, when nothing is selected, and the view model is
      // not called in that case.
      VehicleSelectStatus vehicleSelectStatus = VehicleSelectStatus.NoVehicleSelected;

      List<SelectListItem> selections = GetSelections();

      if (selections.Count > 0)
      {
        List<SyncResponseAsset> vehicleSelections = new List<SyncResponseAsset>();

        foreach (SelectListItem selection in selections)
        {
          VehicleSelectListItem item = selection as VehicleSelectListItem;
          // Items that aren't VehicleSelectListItem are skipped, so the view model receives only
          // vehicles.
          if (item != null)
          {
            vehicleSelections.Add(item.Vehicle);
          }
        }

        vehicleSelectStatus = await ViewModel.AcceptSelections(vehicleSelections);
      }
      else
      {
        Alert("VehicleSelect_NoVehicleSelected");
      }

      return vehicleSelectStatus;
    }

  }

  public class VehicleSelectListItem : SelectListItem
  {
    public SyncResponseAsset Vehicle;

    public override string Icon
    {
      get
      {
        return "Truck.png";
      }
    }

    public override string Label
    {
      get
      {
        return Vehicle.Key;
      }
    }

    public VehicleSelectListItem(SyncResponseAsset vehicle)
    {
      Vehicle = vehicle;
    }
  }

}
