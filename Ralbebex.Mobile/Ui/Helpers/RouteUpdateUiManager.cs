using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Static UI flow for pending route updates; RouteUpdateInProgress is set here and cleared only
    /// through ClearRouteUpdateInProgress.
    /// </summary>
    public class RouteUpdateUiManager
    {
        public static bool RouteUpdateInProgress { get; private set; } = false;

        static DateTime lastAppliedUpdateTime;
        /// <summary>
        /// Window in which cancelling the spinner asks for confirmation; after 30 seconds a cancel
        /// is only logged.
        /// </summary>
        static TimeSpan cancelUpdateTimeout = new TimeSpan(0, 0, 30);

        public static void ClearRouteUpdateInProgress()
        {
            RouteUpdateInProgress = false;
        }

        /// <summary>
        /// Checks if route updates are waiting and prompts user with an option to apply the route update.
        /// Returns an action that dismisses the prompt.
        /// </summary>
        public static Action ShowDialogIfPending(MlxViewModel viewModel)
        {
            // No-op by default so callers can always invoke the returned action.
            Action cancelDialog = () =>
            {
            };

            IRoutingService routingService = Resolver.Resolve<IRoutingService>();
            if (routingService.HasPendingRouteUpdate)
            {
                // Set as soon as the prompt is raised, before the user chooses to apply.
                RouteUpdateInProgress = true;

                var notification = Resolver.Resolve<NotificationService>();
                notification.RaiseWithAlertDialog(NotificationCategory.RouteUpdate, "Common_RouteUpdate", "DeferredRouteUpdate_ReceivedUpdate",
                    () =>
                    {
                        OnApplyRouteUpdate(viewModel);
                    });

                cancelDialog = () =>
                {
                    notification.Dismiss(NotificationCategory.RouteUpdate);
                };
            }

            return cancelDialog;
        }

        /// <summary>
        /// Applies the pending route update in the background while showing a busy indicator.
        /// When the task finishes, dismissing the route update notification is queued
        /// as a post-discard action.
        /// </summary>
        public static Task ExtractRouteUpdates(MlxViewModel viewModel, bool updateOnDepot = false)
        {
            RouteUpdateInProgress = true;
            lastAppliedUpdateTime = DateTime.Now;

            var notificationService = Resolver.Resolve<NotificationService>();
            if (!updateOnDepot)
            {
                notificationService.RaiseNotificationOnly(NotificationCategory.RouteUpdate, "Common_RouteUpdate", "DeferredRouteUpdate_ReceivedUpdate");
            }

            // Depot updates show a spinner that cannot be cancelled and raise no notification.
            Action cancelHandler = updateOnDepot ? null : new Action(OnCancelUpdate);
            viewModel.SetBusyEx(true, "ApplyingRouteUpdate_ProgressMessage", false, cancelHandler);

            return Task.Run(() =>
            {
                var routingService = Resolver.Resolve<IRoutingService>();
                routingService.ApplyPendingRouteUpdate(false, false, updateOnDepot);
            }
            ).ContinueWith((t) =>
            {
                Action postDiscardActions = () =>
                {
                    notificationService.Dismiss(NotificationCategory.RouteUpdate);
                };

                var routeUpdateManager = Resolver.Resolve<IRouteUpdateManager>();
                routeUpdateManager.AddPostDiscardAction(postDiscardActions);

                // Surface a failure from the update so the returned task is faulted.
                t.GetAwaiter().GetResult();
            });
        }

        /// <summary>
        /// Applies the pending route update in the background.
        /// 
        /// Show a spinner while this is going on.
        /// </summary>
        static internal void OnApplyRouteUpdate(MlxViewModel viewModel)
        {
            // Start time for the cancel window checked in OnCancelUpdate.
            lastAppliedUpdateTime = DateTime.Now;
            viewModel.SetBusyEx(true, "DeferredRouteUpdate_ProgressMessage", true, new Action(OnCancelUpdate));
            // The task is not returned or awaited; an exception from ApplyPendingRouteUpdate is
            // not observed here.
            Task.Factory.StartNew(() =>
            {
                var routingService = Resolver.Resolve<IRoutingService>();
                routingService.ApplyPendingRouteUpdate(false, true, false);
            });
        }

        private static void OnCancelUpdate()
        {
            if (Resolver.Resolve<IRoutingService>().PendingRouteUpdateInProgress)
            {
                if (DateTime.Now - lastAppliedUpdateTime < cancelUpdateTimeout)
                {
                    var dlg = new AlertDialog();
                    dlg.Title = "Common_RouteUpdate";
                    dlg.Message = "DeferredRouteUpdate_VerifyCancel";
                    // Confirming calls OnCancelUpdate again, which re-checks progress and elapsed
                    // time instead of stopping the update.
                    dlg.OnOk = OnCancelUpdate;
                    dlg.Show();
                    return;
                }

                // More than 30 seconds have passed since the update was started;
                // the update keeps running and the cancellation is only logged.
                Resolver.Resolve<ILoggerService>().Warning("Route update wait spinner canceled");
            }
            else
            {
                // The update has already finished, so the user is told it is complete.
                var dlg = new AlertDialog();
                dlg.Title = "Common_RouteUpdate";
                dlg.Message = "DeferredRouteUpdate_UpdateComplete";
                dlg.Show();
            }
        }
    }
}
