/*
 * Shows a contact-confirmation page for those notifications on a stop that match an action. Once
 * the page finishes for a stop that has a final status and confirmed notifications, it sends a
 * status request on a background task and saves the stop. ShowConfirmationScreen builds the view
 * model and page through the container, then runs ConfirmOnUI on the main thread. When it is
 * called from another thread, it hands the first of a pair of waiting actions to ConfirmOnUI as
 * its completion and runs the second itself. ConfirmOnUI either asks a yes/no question first or
 * pushes the page directly.
 */
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Services
{
    public class ConfirmNotificationContactsService : IConfirmNotificationContactsService
    {
        [Unity.Dependency]
        public IUnityContainer Container { get; set; }

        public void ShowConfirmationScreen(object stopObjs, string action)
        {
            // A non-Stop argument, a stop without notifications, or an action with no matching
            // notifications returns before anything is built or waited on.
            var stop = stopObjs as Stop;
            if (stop == null || !stop.HasNotifications) return;

            var notifications = stop.Notifications.FindByAction(action);
            if (notifications == null || !notifications.Any()) return;

            // BuildUp fills the dependency properties of the view model before it is passed into
            // the page, which is built up the same way.
            var viewModel = Container.BuildUp(new ConfirmNotificationContactsViewModel(stop, notifications));
            var podPage = Container.BuildUp(new ConfirmNotificationContactsPage(viewModel, stop));

            if (ThreadUtil.IsOnMainThread)
            {
                ConfirmOnUI(podPage, viewModel, stop);
            }
            else
            {
                // Item1 is passed down as the completion callback, and Item2 is run on this thread
                // after the UI work has been posted.
                var postAndWait = ThreadUtil.CreateWaitingActions();
                Device.BeginInvokeOnMainThread(() => ConfirmOnUI(podPage, viewModel, stop, postAndWait.Item1));

                //Wait for the confirmation to finish
                postAndWait.Item2();
            }
        }

        /// <summary>
        /// Every branch ends by invoking after, either directly or through afterFinished, because
        /// after is the completion that an off-main-thread caller waits on.
        /// </summary>
        private void ConfirmOnUI(ConfirmNotificationContactsPage page, ConfirmNotificationContactsViewModel viewModel, Stop stop, System.Action after = null)
        {
            //Note: please do not throw inside AfterFinished before being carefull, it makes device crash
            System.Action afterFinished = () =>
            {
                if (stop.NotificatonsWereConfirmed && stop.HasFinalStatus)
                {
                    // The routing work runs on a thread-pool task, away from the UI thread. After
                    // is invoked before the request is sent, so a waiting caller is released
                    // before the send and the save.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        var routingService = Container.Resolve<IRoutingService>();
                        if (after != null)
                            after();
                        routingService.SendStopRequest(stop, new MessageConfig(Commands.Status));
                        stop.IsFinalStatusMessageQueued = true; //Set here so not requeued later when route is first loaded
                        routingService.SaveStop(stop);
                    });
                }
                else if (after != null)
                    after();
            };

            // A stop that is not yet final first gets a localized Yes/No prompt. No completes at
            // once without showing the page, and Yes attaches afterFinished and pushes the page.
            if (!stop.HasFinalStatus)
            {
                System.Action<bool> onConfirm = async (yesNo) =>
                {
                    if (!yesNo)
                    {
                        if (after != null)
                            after();
                        return;
                    }

                    viewModel.AfterFinished = afterFinished;

                    await Container.Resolve<INavigation>().PushAsync(page);
                };

                var locService = Container.Resolve<ILocalizationService>();
                page.Confirm(locService.GetString("CustomerNotification_ConfirmContacts"), onConfirm, null, locService.GetString("Yes"), locService.GetString("No"), true, false);
            }
            else
            {
                // A stop that already has a final status skips the prompt and goes straight to the
                // page. This push is not awaited.
                viewModel.AfterFinished = afterFinished;
                Container.Resolve<INavigation>().PushAsync(page);
            }
        }
    }
}
