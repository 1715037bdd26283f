/*
 * The dashboard page's code-behind runs startup and per-appearance work. On each appearance it may
 * first handle a one-time startup sync decision, then refreshes the view model's items, toolbar,
 * buttons, timers and dialogs, and checks permissions off the UI thread. A static flag shared by
 * all instances gates the startup sync. Timers started in OnAppearing are stopped in
 * OnDisappearing, so the two overrides must stay paired.
 */
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Util;
using System.Text;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Views
{
    public partial class DashboardView : XamlViewBase
	{
		/// <summary>
		/// Static, so every dashboard instance sees the same value; OnAppearing clears it after one
		/// use, so the sync branch runs once each time something sets it true.
		/// </summary>
		public static bool SendStartupSyncStatus { get; set; }

		public DashboardViewModel ViewModel => (DashboardViewModel)XViewModel;

		public DashboardView (DashboardViewModel viewModel) : base (viewModel)
		{
			InitializeComponent ();
			Title = Localization.GetString("Common_AppName");
        }

		protected override void OnAppearing()
        {
            base.OnAppearing();

            if (SendStartupSyncStatus)
            {
                // The bypass check comes first, so with 2020 mode and a route in service the sync
                // is bypassed even when there is no network.
                if (ShouldBypassStartupSync())
                {
                    Resolver.Resolve<ISyncService>().BypassStartupSync();
                }
                else if (!Resolver.Resolve<IPlatformSpecificService>().NetworkIsConnected())
                {
                    Logger.Information("Bypassing startup sync due to no network connectivity");
                    Resolver.Resolve<ISyncService>().PublishSyncUnsuccessfulEvent(Localization.GetString("Common_NoNetwork"));
                }
                else
                {
                    Resolver.Resolve<IApplicationService>().OnStartup();
                }
                // Cleared after whichever of the three branches ran, so a later appearance skips
                // this block.
                SendStartupSyncStatus = false;
            }
            ViewModel.CheckGpsStatus();

            CreateToolbar(() => { ViewModel.CreateToolBarDialog().Show(); }, true);
            ViewModel.CheckConfigFilesConsistency();
            ViewModel.UpdateItems(null);
            // A one-shot action: it is cleared after running so later appearances do not repeat
            // it.
            if (ViewModel.OnAppearingAction != null)
            {
                ViewModel.OnAppearingAction();
                ViewModel.OnAppearingAction = null;
            }
            ViewModel.SetStatusForButtons(true);
            ViewModel.StartTimers();
            ViewModel.ShowRouteUpdateDialog();

            // While a forced end of trip is under way and logout after it is enabled, the page is
            // left busy with the logout message.
            if (Config.EnableLogoutAfterEOT && Container.Resolve<ILoginService>().IsForceEndOfTripStarted)
            {
                ViewModel.SetBusy(true, Localization.GetString("Dashboard_Logout"));
            }

            CheckPermissions();

            if (ViewModel.SettingsService.RemindSafePage())
            {
                Navigation.PushAsync(SafeConfirmationPage.Resolve(Container, SafeConfirmationPageType.ExistenceReminder));
            }
        }

        private void CheckPermissions()
        {
            Task.Run(() =>
            {
                var loggingActive = Logger.IsActive;
                if (Container.Resolve<IPlatformSpecificService>().HasRequiredPermissions())
                {
                    // The granted-permissions work runs only when logging was not already active
                    // at the start of the check.
                    if (!loggingActive)
                    {
                        LoggerUtil.LogAppVersionInfo();
                        Logger.Information("User approved MLX permissions");
                        Container.Resolve<IMLFileSystemService>().AddPublicDemoFolder();
                    }
                }
                else
                {
                    var dialog = new OptionDialog()
                    {
                        Message = "Dashboard_AllPermissionsRequired",
                        OkText = "Dashboard_PermissionsTryAgain",
                        CancelText = "Dashboard_Close",
                        OnOk = CheckPermissions,
                        OnCancel = () => Container.Resolve<IPlatformSpecificService>().CloseMLX()
                    };
                    dialog.Show();
                }
            });                                                     //Have to be in separate thread due to deadlock with prompt
        }

        private bool ShouldBypassStartupSync()
        {
            if (Container.Resolve<IConfiguration>().Is2020Mode)
            {
                var routingService = Container.Resolve<IRoutingService>();
                // A null routing service counts as no route in service.
                if (routingService?.IsRouteInService ?? false)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnDisappearing()
        {
            ViewModel.StopTimers();
            base.OnDisappearing();
        }
    }
}
