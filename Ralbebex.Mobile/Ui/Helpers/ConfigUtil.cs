/*
 * Answers configuration questions for the UI from the inherited Config and can add a
 * vehicle-change entry to a popup list. The Has* properties return false alike for a missing
 * container, a missing inner list or an empty list. AddVehicleChangeOption adds its option only
 * when the configuration has a vehicle asset and vehicle selection is not disabled. In addition,
 * the caller must mark the flow ad hoc or the route's start depot must not be departed, and, when
 * inspection is enabled, the inspection service must permit the change. Choosing the option opens
 * VehicleChangePage on the main thread.
 */
using System.Linq;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Views;
using Unity;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class ConfigUtil : ServiceUtil
    {
        public ConfigUtil(IUnityContainer container) : base(container)
        {
        }

        public bool HasVehicles
        {
            get
            {
                // Non-empty asset lists still return false when no asset is flagged as a vehicle.
                if (this.Config.Assets != null && this.Config.Assets.Asset != null && this.Config.Assets.Asset.Count > 0)
                {
                    return this.Config.Assets.Asset.Any(asset => asset.IsVehicle);
                }
                return false;
            }
        }
        public bool HasRouteTemplates
        {
            get
            {
                return this.Config.RouteTemplates != null && this.Config.RouteTemplates.RouteTemplate != null && this.Config.RouteTemplates.RouteTemplate.Count > 0;
            }
        }
        public bool HasReasons
        {
            get
            {
                return this.Config.Reasons != null && this.Config.Reasons.HasData;
            }
        }

        public bool HasReceiptFormats
        {
            get
            {
                return this.Config.ReceiptFormats != null && this.Config.ReceiptFormats.List != null && this.Config.ReceiptFormats.List.Count > 0;
            }
        }

        public void AddVehicleChangeOption(PopupListDialog dialog, bool isAdhoc = false)
        {
            // Both services are resolved before any check, even when the option ends up not being
            // added.
            IInspectionService inspectionService = this.Container.Resolve<IInspectionService>();
            IRoute route = this.Container.Resolve<IRoute>();
            if (HasVehicles && !this.Config.DisableVehicleSelect)
            {
                // Ad hoc callers skip the start-depot condition entirely.
                if(isAdhoc || route.IsStartDepotNotDeparted)
                {
                    if(!this.Config.EnableDVSCInspection || inspectionService.GetCanChangeVehicleAsset())
                    {
                        dialog.AddOption("VehicleChange_Heading", () => Navigation.LaunchPageOnMainThread<VehicleChangePage>(), false);
                    }
                }
            }
        }
    }
}
