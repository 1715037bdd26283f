/*
 * Builds the add-stop menu from configuration flags. When a GPS position is required and missing,
 * it shows an alert instead. Each option either adds an ad-hoc depot through AddStopUtil or pushes
 * AddUnplannedStopPage through page navigation. The menu is filled by AddOption calls inside Show,
 * and then either shown or skipped straight to its only action.
 */
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Views;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class AddStopDialog : PopupListDialog
    {
        public AddStopDialog()
        {
            Title = "AddStop_Title";
        }

        public bool SkipMenuIfOnlyOneOption { get; set; }

        public override void Show()
        {
            var config = Resolver.Resolve<IConfiguration>();
            // Merchandisers and 2020 mode skip the GPS check; others need a valid position or get
            // the no-GPS alert instead.
            if (config.IsMerchandiser || config.Is2020Mode || HasValidPosition())
            {
                if (config.AdHocDepotEnabled)
                {
                    // An unfinished ad-hoc depot stops the whole menu after its warning, not just
                    // the depot option.
                    if (AdHocDepotIsOpen())
                        return;
                    AddOption("AdHocDepotDashboard_Title", AddAdHocStop);
                }
                if (config.EnableAddDriverActivity)
                {
                    // The driver-activity and unplanned-customer options open the same page and
                    // differ only in the AddCustomerStop flag, false here and true below.
                    AddOption("AddStop_DriverActivityTitle", async () => await GotoUnplannedStopPage(false));
                }
                if (config.EnableAddUnplannedStop)
                {
                    // Only the title key depends on 2020 mode; both titles lead to the same
                    // customer-stop page.
                    var title = config.Is2020Mode ? "AddStop_AddNew" : "AddStop_UnplannedCustomerTitle";
                    AddOption(title, async () => await GotoUnplannedStopPage(true));
                }
                // With only one option and skipping enabled, its action runs directly on the main
                // thread and no menu is shown.
                if ((ChildCount == 1) && SkipMenuIfOnlyOneOption)
                {
                    // Entries[0] is taken as the single option added above; if the entry or its
                    // action is null, nothing is run and no menu is shown.
                    var action = Entries[0]?.Action;
                    if (action != null)
                        Device.BeginInvokeOnMainThread(action);
                } else
                    base.Show();
            }
            else
            {
                // No options are added on this path, so the alert is the only thing the driver
                // sees.
                DialogBase dialog = new AlertDialog
                {
                    Title = "AddStop_Title",
                    Message = "RouteDetail_NoGPSMessage"
                };
                dialog.Show();
            }
        }

        protected bool HasValidPosition()
        {
            return Resolver.Resolve<IPositionService>().HasValidPosition();
        }

        protected void AddAdHocStop()
        {
            var lcUtil = Resolver.Resolve<LoadCartUtil>();
            // An existing load-cart group must be dismissed, after the driver agrees, before the
            // depot is added; declining adds nothing.
            if (lcUtil.IsGroupCreated)
            {
                DialogBase dialog = new YesNoDialog
                {
                    Message = "LoadCart_DismissGroupPrompt",
                    OnYes = () =>
                    {
                        lcUtil.DismissGroup();
                        // The group is dismissed first, so the depot is only added once no
                        // load-cart group remains.
                        AddAdHocDepot();
                    }
                };
                dialog.Show();
            }
            else
                AddAdHocDepot();
        }

        protected async Task GotoUnplannedStopPage(bool addCustomerStop)
        {
            // The flag is set on the resolved page before it is pushed, so the page has it when it
            // appears.
            var page = Resolver.Resolve<AddUnplannedStopPage>();
            page.AddCustomerStop = addCustomerStop;
            await GotoPage(page);
        }

        protected async Task GotoPage(MlxViewBase page)
        {
            var navigation = Resolver.Resolve<IPageNavigation>();
            await navigation.PushAsync(page);
        }

        protected bool AdHocDepotIsOpen()
        {
            // With no route, no serviced trip or no stops, nothing is open and the depot option is
            // offered.
            var trip = Resolver.Resolve<IRoute>()?.ServicedTrip;
            if (trip != null && trip.HasStops)
            {
                // A depot counts as open until it reaches a final status.
                if (trip.Stops.Any(s => s.IsAdHocDepot && !s.HasFinalStatus))
                {
                    DialogBase dialog = new AlertDialog()
                    {
                        Title = "AddStop_Title",
                        Message = "AddStop_AdHocDepotOpenWarning"
                    };
                    dialog.Show();
                    // True tells Show that the warning is already displayed, so it must not add
                    // options or show the menu.
                    return true;
                }
            }
            return false;
        }

        internal static void AddAdHocDepot()
        {
            // A new AddStopUtil is created on each call, and no state is kept between depot
            // additions.
            new AddStopUtil().AddAdHocDepot();
        }
    }
}
