/*
 * Drives the app's main menu and reacts to app-wide events. The menu rows shown depend on
 * activation, sync, login, route and mode settings. Handlers marked with SubscribesTo receive
 * notices about sync, login, auth tickets, routes, breaks, vehicle pairing and logout. Each
 * handler then changes the shared state (awaitingSyncResponse, loginOnSyncSuccess, LoggedIn and
 * the cancellation sources), raises or clears the busy overlay, shows dialogs, or rebuilds the
 * list. UpdateItems builds a fresh row collection in a fixed order, and SetNewItems merges it into
 * Items. The overridden SetBusy re-enables rows once busy clears, and AddItem disables every row
 * when one is tapped. StartTimers starts a periodic RefreshDashboard that rewrites the GPS,
 * network and message rows through the row references kept in the menu-item properties, and
 * StopTimers ends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Events;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using MobileLink.Core.Ui.Enums;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Communication.Rest.Interfaces;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.UiControls.Models;
using Stop = Ralbebex.Mobile.Routing.Model.Models.Stop;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class DashboardViewModel : MlxViewModel
    {
        /// <summary>
        /// Backing field for the XrsHelper property; it stays null until that property is first
        /// read.
        /// </summary>
        private XrsHelper xrsHelper;
        /// <summary>
        /// Period passed to PeriodicTask.Run in StartTimers, so the status rows are refreshed every
        /// 2.5 seconds while the page is current.
        /// </summary>
        private const int DASHBOARD_REFRESH_PERIOD_MSECS = 2500;
        /// <summary>
        /// This service and the alternate login service are resolved once, when the view model is
        /// built. SmartFleetService on the next line is resolved again on every read.
        /// </summary>
        private ILoginService LoginService { get; } = Resolver.Resolve<ILoginService>();
        private IAlternateLoginService AlternateLoginService { get; } = Resolver.Resolve<IAlternateLoginService>();
        private ISmartFleetService SmartFleetService => Resolver.Resolve<ISmartFleetService>();
        public IRoutingService RoutingService { get; } = Resolver.Resolve<IRoutingService>();
        public IActivationService ActivationService { get; } = Resolver.Resolve<IActivationService>();
        /// <summary>
        /// When true, OnLoginSuccessfull neither pops the login page nor sets LoggedIn itself.
        /// </summary>
        public bool SkipLoginNavigation { get; set; }
        /// <summary>
        /// Guards OnLoginSuccessfull against handling the same login twice. Logout, LogoutFromApp
        /// and the reactivation event reset it to false.
        /// </summary>
        public bool LoggedIn { get; set; }
        public XListTierModelCollection Items { get; set; }
        public Action OnAppearingAction { get; set; }
        public bool UpdateRequiredOnDepot { get; set; }
        /// <summary>
        /// True between device activation or finalize-sync start and the sync result. UpdateItems
        /// ends with SetBusy(awaitingSyncResponse), so the overlay stays up while this is true.
        /// </summary>
        private bool awaitingSyncResponse;
        /// <summary>
        /// Set by OnLogin when a sync must run first. OnSyncSuccessful then pushes the login page
        /// instead of rebuilding the menu, and clears the flag.
        /// </summary>
        private bool loginOnSyncSuccess;
        /// <summary>
        /// Created anew at each mandatory break start and cancelled and nulled at break stop. The
        /// countdown loop ends in either case.
        /// </summary>
        private CancellationTokenSource mandatoryBreakCancelationToken;
        /// <summary>
        /// Cancels the once-a-second finalize-sync overlay started by ShowBusyFinalizeSync. Sync
        /// failure, trip end and UpdateItems cancel it.
        /// </summary>
        private CancellationTokenSource busySyncTokenSource;
        public IAuthTicketService AuthTicketService =>  Resolver.Resolve<IAuthTicketService>();
        /// <summary>
        /// Chooses which login service to ask: LoginService when NotDemoModeWithDVSC is false,
        /// otherwise the alternate login service.
        /// </summary>
        private bool AnyModeLoggedIn => !Config.NotDemoModeWithDVSC ? LoginService.IsLoggedIn : AlternateLoginService.IsLoggedIn;
        private bool RequireAuthTicket
        {
            get
            {
                if (Config.IsDVSC || Config.EnableDVSCInspection)
                    return true;
                if (Config.Is2020Mode)
                    return false;
                return Config.UseImageStore;
            }
        }

        /// <summary>
        /// The scan-route row replaces the request-route rows only when both flags are set.
        /// </summary>
        public bool ScanRouteEnabled => Config.ScanRouteEnabled && Config.IsDeliveryMode;
        public string DriverId => Config.DeviceInfo.DriverId;
        /// <summary>
        /// Resolved on every call and may return null, so callers test the result or use ?. before
        /// touching it.
        /// </summary>
        private IRoute GetRoute() => Resolver.Resolve<IRoute>();

        /// <summary>
        /// Called from OnLoginSuccessfull so a break timer paused at logout continues for the
        /// driver who has just logged in.
        /// </summary>
        internal void ResumeMandatoryBreak()
        {
            Resolver.Resolve<IBreakTimer>().Resume();
        }

        public string DriverName => Config.DeviceInfo.DriverName;

        /// <summary>
        /// References to rows inside Items that are later edited in place: the route row, the
        /// status rows and the message row. Each is null when its row is not currently shown.
        /// </summary>
        protected XListTierModel ActiveRouteItem { get; set; }
        protected XListTierModel NetworkMenuItem { get; set; }
        protected XListTierModel MsgCountMenuItem { get; set; }
        protected XListTierModel GPSMenuItem { get; set; }
        protected string LastMessageCountLabel { get; set; }

        /// <summary>
        /// Built through the container on first read so its dependencies are injected, then cached.
        /// InitXrs builds its own separate instance on each call.
        /// </summary>
        protected XrsHelper XrsHelper => xrsHelper ?? (xrsHelper = Container.BuildUp(new XrsHelper()));

        [Unity.Dependency]
        public IFieldDataUiService FieldDataService { get; set; }
        public IPhoneNumberService PhoneNumberService => Resolver.Resolve<IPhoneNumberService>();

        public IGeotabVinSyncService GeotabVinSyncService => Resolver.Resolve<IGeotabVinSyncService>();

        [SubscribesTo("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        public void OnDeviceActivated(object sender, ActivationEventArgs e)
        {
            awaitingSyncResponse = true;
            if (!IsCurrentPage)
            {
                return;
            }
            SetBusyEx(true, "Dashboard_AwaitingSync");
        }

        [SubscribesTo("SyncSuccessful")]
        public void OnSyncSuccessful(object sender, EventArgs e)
        {
            awaitingSyncResponse = false;
            RemoveOldLogFiles();
            if (!IsCurrentPage)
            {
                return;
            }
            SetBusy(false);
            Logger.Information("Device synced - Dashboard");
            if (loginOnSyncSuccess)
            {
                // The flag is cleared before navigating, so a later sync rebuilds the menu instead
                // of pushing the login page again.
                loginOnSyncSuccess = false;
                Navigation.PushAsync<LoginView>();
            }
            else
            {
                InitXrs();
                UpdateItemsOnMainThread();
            }
        }

        [SubscribesTo("MandatoryBreakStart", typeof(EventHandler<BreakTimerEventArgs>))]
        public void OnMandatoryBreakStart(object sender, BreakTimerEventArgs e)
        {
            Logger.Information($"Mandatory break: START, duration: {TimeSpan.FromMilliseconds(e.EstimatedTimeInMs)}");
            const int refreshInterval = 1000; // Milliseconds
            long estimated = e.EstimatedTimeInMs;
            Task.Run(async () =>
            {
                // The ?. comparison is false both when cancellation is requested and when
                // OnMandatoryBreakStop has already set the field to null, so either one ends the
                // loop.
                while (mandatoryBreakCancelationToken?.IsCancellationRequested == false)
                {
                    SetBusy(true, $"{Localization.GetString("Common_MandatoryBreak")} {System.Environment.NewLine} " +
                                  $"{ TimeSpan.FromMilliseconds(estimated > 0 ? estimated : 0) }");
                    estimated -= refreshInterval;
                    await Task.Delay(refreshInterval);
                }
            }, (mandatoryBreakCancelationToken = new CancellationTokenSource()).Token)
            .ContinueWith(t =>
            {
                SetBusy(false);
                if (Resolver.Resolve<IRouteUpdateManager>().HasUpdate)
                {
                    RoutingService.PublishRouteUpdatePendingEvent(new RouteUpdatePendingEventArgs());
                }
            });
        }

        [SubscribesTo("MandatoryBreakStop")]
        public void OnMandatoryBreakStop(object sender, EventArgs e)
        {
            Logger.Information($"Mandatory break: END");
            // Nulling the field after cancelling makes a second stop event a no-op.
            mandatoryBreakCancelationToken?.Cancel();
            mandatoryBreakCancelationToken = null;
        }

        private void RemoveOldLogFiles()
        {
            try
            {
                var maxDays = Config.LogHistoryDays;
                Logger.RemoveOldLogFiles(maxDays);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error removing old log files.");
            }
        }

        [SubscribesTo("FinalizeSync")]
        public void OnFinalizeSync(object sender, EventArgs e)
        {
            Logger.Information("OnFinalizeSync");
            if (IsCurrentPage)
                ShowBusyFinalizeSync();
            else
                OnAppearingAction = ShowBusyFinalizeSync;
        }

        public void ShowBusyFinalizeSync()
        {
            void BusySyncAction()
            {
                SetBusy(true, Localization.GetString("Dashboard_FinalizeSyncBusy"));
            }

            // Marks the sync as awaited, so a menu rebuild during finalize keeps the overlay
            // instead of clearing it.
            awaitingSyncResponse = true;
            busySyncTokenSource = new CancellationTokenSource();
            BusySyncAction();
            PeriodicTask.Run(BusySyncAction, TimeSpan.FromSeconds( 1 ), busySyncTokenSource.Token);
        }

        /// <param name="postUpdateAction">callback on finish</param>
        public void UpdateItemsOnMainThread( Action postUpdateAction = null )
        {
            Device.BeginInvokeOnMainThread( () =>
            {
                SetBusy( true, Localization.GetString( "Dashboard_Updating" ) );
                UpdateItems();
                postUpdateAction?.Invoke();
            } );
        }

        [SubscribesTo("ConfigFilesLoadFailure")]
        public void OnConfigFilesLoadFailure(object sender, EventArgs e)
        {
            if (ActivationService.IsDeviceActivated())
            {
                DialogBase dialog = new WarningDialog
                {
                    Message = "Dashboard_ConfigLoadErrorMessage",
                    OnOk = async () =>
                    {
                        await Task.Run(() =>
                        {
                            ReactivateDevice();
                        });
                        await Navigation.PushAsync(Resolver.Resolve<ActivationView>());
                    }
                };
                dialog.Show();
            }
        }

        [SubscribesTo("SyncUnsuccessful", typeof(EventHandler<MessageFailEventArgs>))]
        public void OnSyncUnSuccessful(object sender, MessageFailEventArgs e)
        {
            async void RetrySync()
            {
                if (e.RetryAction != null)
                {
                    OnFinalizeSync(null, null);
                    await Task.Run(e.RetryAction);
                }
                else
                {
                    BypassStartupSyncInFoodMode();
                }
            }

            awaitingSyncResponse = false;
            loginOnSyncSuccess = false;
            busySyncTokenSource?.Cancel();
            SetBusy(false);
            InitXrs();
            if (string.IsNullOrEmpty(e.Res))
            {
                // Comms are unavailable
                Alert("Dashboard_NoConnectionectionMessage", "Dashboard_NoConnection", onOk: BypassStartupSyncInFoodMode, suppressBeep: true);
                return;
            }
            if (e.Res == "MLX-NoConfig")
            {
                // Comms are available but nothing to get (no config, back-end responded okay)
                Alert("Dashboard_NoConfigMessage", suppressBeep: true);
                return;
            }
            // Text sent by the server wins; otherwise the code is put into the localized failure
            // message.
            var message = string.IsNullOrEmpty(e.TextMsg)
                ? Localization.Format("Dashboard_SyncFailedMessage", e.Res)
                : e.TextMsg;
            // A null id leaves Alert with its default button text. "Retry" is offered only when
            // there is a retry action to run.
            string okMessageId = e.RetryAction != null ? "Common_Retry" : null;

            //DataSetBuilderReceiver: Short message received for file configs with missing endpoint
            if (e.Res == "TW-1038" && !e.IsFinalizeSync)
            {
                //Unrecoverable data sync failure, show toast only
                ShowToastWarning(message);
                return;
            }
            if (e.Res == "TW-1044" && !e.IsFinalizeSync)
            {
                //Unrecoverable data sync failure, show toast only
                ShowToastWarning(message);
                return;
            }
            //MlPollService: Warning when we have data to send, but cannot submit it due to un-ACK'd route
            if (e.Res == "TW-1019" && !e.IsFinalizeSync)
            {
                //Show the failure and then try to send again after
                //user sees warning
                ShowToastWarning(message);
                Task.Run(() =>
                {
                    RetrySync();
                });
                return;
            }
            if (e.IsFinalizeSync)
            {
                ConfirmationDialog dialog = new ConfirmationDialog()
                {
                    Title = "Dashboard_SyncFailedTitle",
                    Message = message,
                    OkText = "Common_Retry",
                    OnOk = RetrySync,
                    OnCancel = () => CancelSyncDialog(RetrySync)
                };
                dialog.Show();
            }
            else
                Alert(message, "Dashboard_SyncFailedTitle", okMessageId, RetrySync);
        }

        private void ShowToastWarning(string msg)
        {
            new Toast(msg).Show();
        }

        internal void CheckConfigFilesConsistency()
        {
            if (Resolver.Resolve<IMLFileSystemService>().ConfigFilesCorrupted)
            {
                ReactivateDeviceDueConfigFilesCorrupted();
            }
        }

        private void ReactivateDeviceDueConfigFilesCorrupted()
        {
            if (ActivationService.IsDeviceActivated())
            {
                DialogBase dialog = new WarningDialog
                {
                    PlayBadBeep = true,
                    Message = "Dashboard_ConfigLoadErrorMessage",
                    OnOk = async () =>
                    {
                        await Task.Run(() =>
                        {
                            ReactivateDevice();
                        });
                        await Navigation.PushAsync<ActivationView>();
                    }
                };
                dialog.Show();
            }
        }

        private void CancelSyncDialog(Action syncAction)
        {
            ConfirmationDialog dialog = new YesNoDialog
            {
                Title = "Dashboard_SyncFailedTitle",
                Message ="Dashboard_CancelSync",
                OnCancel = syncAction
            };
            dialog.Show();
        }

        private void BypassStartupSyncInFoodMode()
        {
            if (Config.Is2020Mode)
            {
                BypassStartupSync( true );
            }
        }

        private void BypassStartupSync(bool always = false)
        {
            var syncService = Resolver.Resolve<ISyncService>();
            if (!syncService.IsSynced && (always || RoutingService.IsRouteInService))
            {
                SetBusy(true);
                syncService.BypassStartupSync();
            }
        }

        [SubscribesTo("ResetTime", typeof(EventHandler<ResetTimeEventArgs>))]
        public void OnTimeReset(object sender, ResetTimeEventArgs e)
        {
            ExtDevice.OnPlatform(
                Android: () =>
                {
                    DialogBase dialog = new ConfirmationDialog();
                    dialog.Title = "Dashboard_TimeResetTitle";
                    dialog.RawMessage = Localization.FormatTime(e.CorrectDate,
                            "Dashboard_TimeMessageAndroid");
                    dialog.OnOk = () => Resolver.Resolve<IPlatformService>().OpenTimeSettings();
                    dialog.Show();
                }
            );
        }

        [SubscribesTo("GeotabVinSyncResponseReceived", typeof(EventHandler<GeotabVinSyncEventArgs>))]
        public void OnGeotabVinSyncResponseReceived(object sender, GeotabVinSyncEventArgs e)
        {
            ResetBusy();

            DialogBase dialog = new Toast();
            dialog.Message = e.Message;
            dialog.Show();
        }

        [SubscribesTo("GeotabVinPreSyncError", typeof(EventHandler<GeotabVinPreSyncEventArgs>))]
        public void OnGeotabVinPreSyncError(object sender, GeotabVinPreSyncEventArgs e)
        {
            SetBusy(false);
            YesNoDialog dialog = new YesNoDialog()
            {
                Title = "GeotabVinSync_VehiclePairing",
                Message = e.Message,
                OnOk = async ()=> await SendGeotabVinSync(),
                OkText = "Common_Retry",
                CancelText = "Common_Skip",
                OnCancel = ShowVinSkip
            };

            dialog.Show();
        }

        [SubscribesTo("GeotabSkipVinSync", typeof(EventHandler<GeotabVinPreSyncEventArgs>))]
        public void OnGeotabSkipVinSync(object sender, GeotabVinPreSyncEventArgs e)
        {
            SetBusy(false);
            DialogBase dialog = new AlertDialog
            {
                Title = "GeotabVinSync_VehiclePairing",
                Message = e.Message
            };

            dialog.Show();
        }
      
        [SubscribesTo("LoginSuccessfull", typeof(EventHandler<LoginSuccessfulEventArgs>))]
        public void OnLoginSuccessfull(object sender, LoginSuccessfulEventArgs e)
        {
            if (LoggedIn)
                return;

            Logger.Information("Login successful - Dashboard, IsFromOutside: {0}", e.IsFromOutside);

            if (Config.Is2020Mode && !RoutingService.IsRouteInService)
            {
                Resolver.Resolve<IMLFileSystemService>().RemoveBackupConfigFiles();
            }

            ResumeMandatoryBreak();

            var isSsoFlow = Config.SsoEnabled;
            if (!SkipLoginNavigation)
            {
                LoggedIn = true;
                Device.BeginInvokeOnMainThread(async () => await Navigation.PopAsync());
            }

            if (isSsoFlow)
            {
                LoggedIn = IsValidSsoLogin();
            }

            if (LoggedIn)
            {
                if (Config.IsDeliveryMode && !RoutingService.IsRouteInService)
                {
                    var service = Resolver.Resolve<IDriverOptionsService>();
                    var driverOptions = service.GetDriverOptions();
                    driverOptions.ResetRouteRequestInfo();
                    service.SaveDriverOptions(driverOptions);
                }

                if (!e.IsFromOutside && Config.HOSSSOEnabled) 
                {
                    new HOSUtil().Login(Config.DeviceInfo.DriverId);  
                }  
                
                var appInfo = Resolver.Resolve<IApplicationInfo>();
                if (appInfo.ApplicationMode != ApplicationMode.TripManifest)
                {
                    Container.RegisterInstance(Resolver.Resolve<AddRevisitStopViewModel>());
                    Container.RegisterInstance(Resolver.Resolve<PropertyExtractor>());
                    Container.RegisterInstance(Resolver.Resolve<ConditionExpressionHelper>());
                    Container.RegisterInstance(Resolver.Resolve<TextMessagingViewModel>());
                    Container.RegisterInstance(Resolver.Resolve<DepartViewModel>());
                }

                InspectionService.RevertIncompleteMidTripSafetycheck();
                // The overlay stays up until the auth ticket success or failure event. The
                // foreground flag makes those handlers react only to this request.
                if (RequireAuthTicket && !AuthTicketService.IsValidAuthTicket)
                {
                    SetBusyEx(true, "Common_RequestingAuthTicket");
                    AuthTicketService.RequestAuthTicket();
                    IsAuthTicketRequestInForeground = true;
                }
            }
            UpdateItemsOnMainThread();
        }

        [SubscribesTo("AlternateLoginSuccessfulEvent", typeof(EventHandler<AltDriverAuthenticationReceivedEventArgs>))]
        public void OnAlternateLoginSuccessful(object sender, AltDriverAuthenticationReceivedEventArgs e)
        {
            if (e.DvscResponse?.Res == WirelessResponseCodes.WR_OK && Config.HOSSSOEnabled)
            {
                new HOSUtil().Login(Config.DeviceInfo.DriverId);
            }
        }

        [SubscribesTo("AuthTicketSuccessful")]
        public void OnAuthTicketSuccessFul(object sender, EventArgs e)
        {
            if ( IsAuthTicketRequestInForeground )
            {
                Logger.Information($"AuthTicket success - Dashboard");
                SetBusy(false);

                IsAuthTicketRequestInForeground = false;
            }
        }

        [SubscribesTo("AuthTicketUnsuccessful", typeof(EventHandler<AuthTicketUnsuccessfulEventArgs>))]
        public void OnAuthTicketUnsuccessful(object sender, AuthTicketUnsuccessfulEventArgs e)
        {
            if (IsAuthTicketRequestInForeground)
            {
                SetBusy(false);
                var result = EnumUtil.ToEnum(e.ResCode, WirelessResponseCodes.WR_OK);
                var isSsoSpecific = result == WirelessResponseCodes.WR_AUTHENTICATION_TOKEN_COULD_NOT_BE_VALIDATED
                    || result == WirelessResponseCodes.WR_NO_ACCOUNT_FROM_OKTA;

                AlertDialog dialog = new AlertDialog();
                dialog.Title = "AuthTicket_Fail";
                dialog.Message = isSsoSpecific ? e.ErrMsg : Localization.Format("AuthTicket_NoTicketUserMessage", e.ResCode);
                dialog.Show();

                Logger.Information(
                    $"AuthTicket fail - Dashboard : \n Error Code - {e.ResCode} " +
                    $"Reason - {Localization.GetString(e.ErrMsg, false)}");

                IsAuthTicketRequestInForeground = false;
            }
        }

        private bool IsValidSsoLogin()
        {
            bool result = false;
            var ssoService = Resolver.Resolve<ISsoService>();
            if (ssoService?.UserProfile != null)
            {
                result = ssoService.UsernameMatchesProfile(Config.DeviceInfo?.DriverId);
                if (!result)
                {
                    DialogBase dialog = new WarningDialog();
                    dialog.Message = "Login_SsoUsernameMismatch";
                    dialog.OnOk = async () => { LoginService.PublishLogoutEvent(false); };
                    dialog.Show();
                }
            }
            return result;
        }

        [SubscribesTo("LoginUnsuccessfull", typeof(EventHandler<LoginUnsuccessfulEventArgs>))]
        public void OnLoginUnSuccessfull(object sender, LoginUnsuccessfulEventArgs e)
        {
            if (IsCurrentPage)
            {
                ResetBusy();
                LoginFailedDialog.ShowIfNeeded(e);
            }
        }

        [SubscribesTo("RouteSubmitRequest")]
        public void OnRouteSubmitRequest(object sender, EventArgs e)
        {
            OnAppearingAction = RequestRoute;
        }

        [SubscribesTo("RouteUpdateRequest")]
        public void RouteSubmitUpdateRequestEvent(object sender, EventArgs e)
        {
            var route = GetRoute();
            if (route == null || !route.IsTripInProgress)
            {
                OnAppearingAction = RequestRouteUpdate;
            }
        }

        [SubscribesTo("RouteReceived", typeof(EventHandler<RouteReceivedArgs>))]
        public void OnRouteReceived(object sender, RouteReceivedArgs e)
        {
            if (e.RouteRejected)
            {
                Alert(e.RouteRejectedErrorMessage, "Dashboard_InvalidRoute", suppressBeep: true);
                SetBusy(false);
                Logger.Error($"Route Rejected");
            }
            else
            {
                RouteUpdateUiManager.ClearRouteUpdateInProgress();

                Logger.Information("Route Received - Dashboard");
                Task.Factory.StartNew( () =>
                {
                    Device.BeginInvokeOnMainThread( () =>
                    {
                        SetBusy( false );
                        // The received route is passed in, so UpdateItems builds the route row
                        // from it instead of resolving IRoute.
                        UpdateItems( e.Route );
                    } );

                    // Work tied to the route is deferred until the driver confirms the alert. That
                    // work is: clearing stored signatures in LMD delivery, the driver read ack,
                    // the external form download and the field decryption wait.
                    Alert( "Dashboard_NewRoute", "Dashboard_RouteReceived", "Common_OK", () =>
                    {
                        _ = e.Route.ServicedTrip.Stops;

                        if (Config.ApplicationInfo.ApplicationMode == ApplicationMode.LMD_Delivery)
                        {
                            Resolver.Resolve<IDatabaseService>().DeleteAll<CustomerSignatureEntity>();
                        }

                        SendDriverReadAckMessage();

                        if (Config.ExternalFormsEnabled)
                        {
                            ExternalFormsUtil.DownloadForms();
                        }

                        if (Config.FieldEncryptEnabled)
                        {
                            Resolver.Resolve<IFieldEncryptionService>()?.WaitingForDecryption();
                        }
                    }, suppressBeep: true );

                    if ( Config.IsDeliveryMode || Config.Is2020Mode )
                    {
                        var driverId = Resolver.Resolve<IDeviceInfo>().DriverId;
                        var centerKey = Resolver.Resolve<IDeviceInfo>().CenterKey;
                        Resolver.Resolve<LoggerIniService>().WriteIniFile(driverId, centerKey, e.Route.Name);
                    }
                } );
            }
        }

        [SubscribesTo("RouteRequestTimeOut", typeof(EventHandler<RouteRequestTimeOutArgs>))]
        public void OnRouteRequestTimeOut(object sender, RouteRequestTimeOutArgs e)
        {
            ClearRouteNameOnRequestFail();
            // The overlay is cleared on the UI thread because this event may arrive on a
            // background thread.
            Device.BeginInvokeOnMainThread(() => SetBusy(false));
            if (!e.RouteExists)
            {
                Alert("Dashboard_RouteNotAvailable", "Dashboard_RouteRequestFailed", suppressBeep: true);
            }
            else
            {
                Alert("Dashboard_RouteTimedOut", "Dashboard_RouteRequestFailed", suppressBeep: true);
            }
        }

        [SubscribesTo("RouteRequestFailed", typeof(EventHandler<RouteRequestFailedEventArgs>))]
        public void OnRouteRequestFailed(object sender, RouteRequestFailedEventArgs e)
        {
            ClearRouteNameOnRequestFail();
            Device.BeginInvokeOnMainThread(() => SetBusy(false));
            DialogBase dialog = new RouteRequestFailedDialog(e);
            dialog.Show();
        }

        private void ClearRouteNameOnRequestFail()
        {
            var service = Resolver.Resolve<IDriverOptionsService>();
            var driverOptions = service.GetDriverOptions();
            if (driverOptions.RouteTemplateKeys != null)
            {
                driverOptions.RouteTemplateKeys = null;
                service.SaveDriverOptions(driverOptions);
            }
        }

        [SubscribesTo("LogoutSuccessfull", typeof(EventHandler<LogoutSuccessfulEventArgs>))]
        public void OnLogoutSuccessfull(object sender, LogoutSuccessfulEventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    Page p = Navigation.GetCurrentPage();
                    if (p is AboutView == false && p is DeveloperPage == false)
                    {
                        if (!IsCurrentPage)
                        {
                            await Navigation.PushAsync(Resolver.Resolve<DashboardView>());
                        }
                        else
                        {
                            UpdateItems();
                            SetBusy(false);
                        }
                    }
                });

                if (e.Offline)
                    Logger.Information("Logout [Offline]");

                if (!e.IsFromOutside && Config.HOSSSOEnabled)  
                {  
                    new HOSUtil().Logout(e.DriverId);  
                }  

                LoggedIn = false;

                XrsHelper?.Logout( null, false );
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Logout error.");
            }
        }

        [SubscribesTo("AlternateLogoutSuccessfulEvent", typeof(EventHandler<AltDriverAuthenticationReceivedEventArgs>))]
        public void OnAlternateLogoutSuccessful(object sender, AltDriverAuthenticationReceivedEventArgs e)
        {
            if (e.DvscResponse?.Res == WirelessResponseCodes.WR_OK && Config.HOSSSOEnabled)
            {
                new HOSUtil().Logout(Config.DeviceInfo.DriverId);
            }
        }

        [SubscribesTo("SsoLogoutSuccess")]
        public void OnSsoLogoutSuccess(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LogoutFromApp();
            });
        }

        [SubscribesTo("SsoLogoutFailed", typeof(EventHandler<SsoLogoutFailedEventArgs>))]
        public void OnSsoLogoutFailed(object sender, SsoLogoutFailedEventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetBusy(false);

                    SsoLogoutFailedDialog dialog = new SsoLogoutFailedDialog(e.IsSsoTimeout);
                    dialog.OnTryAgain = () => OnLogoutButtonClicked();
                    dialog.OnSkip = () => SsoLogoutWithoutSend();
                    dialog.Show();
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "OnLogoutFailed error.");

            }
        }

        private void SsoLogoutWithoutSend(bool isAuthExpiredLogout = false)
        {
            Resolver.Resolve<ISsoService>().Clear();
            LogoutFromApp(isAuthExpiredLogout);
        }

        private void SendDriverReadAckMessage()
        {
            Resolver.Resolve<IPollService>().SendDriverReadAckMessage();
        }

        [SubscribesTo("RouteUpdated")]
        public void OnRouteUpdate(object sender, EventArgs e)
        {
            RouteUpdateUiManager.ClearRouteUpdateInProgress();
            Logger.Information(GetType().FullName + "Route updated - subscribed RouteUpdatedEvent" );
            try
            {
                //show dialog only in 2020 mode
                if ( Config.Is2020Mode )
                {
                    Resolver.Resolve<NotificationService>()
                        .RaiseWithAlertDialog( NotificationCategory.RouteUpdate,
                            "Common_RouteUpdate", "Common_RouteUpdated", SendDriverReadAckMessage );
                }
                else
                {
                    SendDriverReadAckMessage();
                }

                if (IsCurrentPage)
                {
                    UpdateItemsOnMainThread();
                }
                else
                {
                    SetBusy(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Dashboard exception");
            }
        }

        protected string GetGpsLocationLabel()
        {
            string dispStr = null;
            if (Resolver.Resolve<IPlatformService>().IsGpsEnabled)
            {
                IPositionEntity position = Resolver.Resolve<IPositionService>().GetPosition();
                if (position != null && position.IsValid)
                {
                    string lat = Formatter.FormatPosition(position.Latitude);
                    string lon = Formatter.FormatPosition(position.Longitude);
                    dispStr = Localization.Format("Dashboard_GPSLatLon", lat, lon);
                }
                else
                {
                    dispStr = Localization.GetString("Common_NotAvailable");
                }
            }
            else
            {
                dispStr = Localization.GetString("Common_Disabled");
            }

            string result = Localization.Format("Dashboard_GPSSub", dispStr);
            return result;
        }

        [SubscribesTo("TextMessageReceived", typeof(EventHandler<TextMessageReceivedEventArgs>))]
        public void OnTextMessageReceived(object sender, TextMessageReceivedEventArgs e)
        {
            LastMessageCountLabel = GetMsgCountLabel();
        }

        [SubscribesTo("TripEnded")]
        public void OnTripEnded(object sender, EventArgs e)
        {
            awaitingSyncResponse = false;
            busySyncTokenSource?.Cancel();
            
            if (Config.EnableLogoutAfterEOT)
            {
                OnLogoutButtonClicked();
            }
            else
            {
                UpdateItemsOnMainThread();
            }
        }

        private async Task OnLogin()
        {
            var syncService = Resolver.Resolve<ISyncService>();
            if (!syncService.IsSynced && !RoutingService.IsRouteInService)
            {
                SetBusy(isBusy: true);
                loginOnSyncSuccess = true;
                syncService.OnDeviceActivated(this, null);
            }
            else
            {
                var container = Resolver.Resolve<IUnityContainer>();
                try
                {
                    var loginView = container.Resolve<LoginView>();
                    await Navigation.PushAsyncWaitForFinish(loginView);
                }
                catch (Exception)
                {
                }
            }
        }

	    public async Task ProcessRequestRoute()
	    {
            if (Config.Is2020Mode)
            {
                await Process2020RequestRoute();
            }
            else if (Config.IsDeliveryMode &&
                     Config.ManualRouteEntry == ManualRouteEntry.TextEntry)
            {
                await ProcessRequestRouteByName();
            }
            else
            {
                RequestRoute();
            }
        }

        public async Task ProcessRequestRouteByName()
        {
            var reporterService = Resolver.Resolve<IAppCenterReporterService>();
            reporterService.TrackFeature(AppFeatures.FT_REQUEST_ROUTE_BY_NAME);
            var routeUtil = new RouteUtil(Container);
            await routeUtil.RouteManualEntry(false);
        }

        protected async Task Process2020RequestRoute()
        {
            var configUtil = new ConfigUtil(Container);
            if (Config.RouteEntryOption == RouteEntryOption.RouteTemplate && !configUtil.HasRouteTemplates)
            {
                DialogBase dialog = new AlertDialog();
                dialog.Title = "Dashboard_RouteErrorTitle";
                dialog.Message = "Dashboard_NoRoutesReceivedFromServer";
                dialog.OnOk = () => SetStatusForButtons(true);
                dialog.Show();
            }
            else if (OdometerUtil.Invalid2020Settings(Config))
            {
                var dialog = new AlertDialog
                {
                    Title = "Common_Warning",
                    Message = "Dashboard_InvalidOdometerOption",
                    OnOk = async () => await Check2020RouteEntryOption(),
                };
                dialog.Show();
            }
            else
            {
                await Check2020RouteEntryOption();
            }
        }

        protected async Task Check2020RouteEntryOption()
        {
            ConfigUtil util = new ConfigUtil(Container);
            bool hasVehicles = false;
            var driverOptions = Resolver.Resolve<IDriverOptionsService>().GetDriverOptions();
            if (driverOptions.UserIsReceiverOnly)
            {
                if (util.HasVehicles)
                    hasVehicles = true;
                else
                {
                    AlertDialog dialog = new AlertDialog()
                    {
                        Title = "Common_Warning",
                        Message = "Dashboard_NoVehicleToReconcile"
                    };
                    dialog.Show();
                    return;
                }
            }
            else if (!Config.DisableVehicleSelect)
            {
                hasVehicles = util.HasVehicles;
            }
            if (hasVehicles)
                await Navigation.PushAsync(Resolver.Resolve<VehicleSelectPage>());
            else
            {
                RouteUtil routeUtil = new RouteUtil(Container);
                await routeUtil.Check2020RouteEntryOption(this);
            }
        }

        protected void RequestRouteUpdate()
        {
            var routeUtil = new RouteUtil(Container);
            routeUtil.RequestRouteUpdate(this);
        }

        protected void RequestRoute()
        {
            var routeUtil = new RouteUtil(Container);
            routeUtil.RequestRoute(this);
        }

        public async Task ProcessTripManifest()
        {
            Resolver.Resolve<IOdometerService>().RestoreOdometers();

            var driverOptions = Resolver.Resolve<IDriverOptionsService>().GetDriverOptions();
            bool isReceiverOnly = driverOptions.UserIsReceiverOnly;

            if (GetRoute().IsRouteReceivedReported || driverOptions.UserIsReceiverOnly)
            {
                var stopListPage = Resolver.Resolve<StopListPage>();
                if (isReceiverOnly)
                {
                    stopListPage.ViewModel.DisableSwipeGesture = true;
                }
                await Navigation.PushAsync(stopListPage, !isReceiverOnly);
                if (isReceiverOnly)
                {
                    var route = GetRoute();
                    route.SelectedStop = route.ServicedTrip.FinalDepot;
                    await Resolver.Resolve<StopUtil>().NavigateToPage(route, route.SelectedStop.Id);
                }
                return;
            }

            var route2 = GetRoute();
            // onSuccess waits until the field data receiver has saved its data, then shows the
            // route-level forms for On_NewRouteRecv. Completing the forms sends the field data,
            // marks the route as reported and opens the stop list.
            var onSuccess = new Action(() =>
            {
                if (Config.EnableGeotabVinSync)
                    ValidateVinToGeotab();

                Task.Run(async () =>
                {
                    // Polls once a second and blocks this worker thread between checks, rewriting
                    // the overlay each time, until the field data is saved.
                    while (!Resolver.Resolve<IFieldDataReceiver>().FieldDataSaved)
                    {
                        SetBusy(true, Localization.GetString("FD_Processing"));
                        Task.Delay( 1000 ).Wait();
                    }
                    SetBusy( false );

                    await FieldDataService.ShowFieldDataForms(
                        "On_NewRouteRecv",
                        RouteLevel.Route,
                        StopTypes.System,
                        route2,
                        route2.Id,
                        () =>
                        {
                            Task.Factory.StartNew(() => { RoutingService.SendRouteFieldData("On_NewRouteRecv"); });
                            // With this flag set, the next tap on the route row takes the direct
                            // stop-list branch above.
                            route2.IsRouteReceivedReported = true;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Navigation.PushAsync(Resolver.Resolve<StopListPage>());
                            });
                        },
                        () => { },
                        route2.Name,
                        keepBusy: false);
                });
            });
            if (Config.ValidateVehicle)
            {
                // A route without a truck id is abandoned after the alert, and the menu is
                // rebuilt. A missing stored vehicle id sends the driver to the validation page,
                // whose submit runs onSuccess.
                if (string.IsNullOrEmpty(route2.TruckId))
                {
                    var dialog = new AlertDialog
                    {
                        Message = "Dashboard_VehicleMissing",
                        OnOk = async () =>
                        {
                            SetBusy(true);
                            await Task.Run(() =>
                            {
                                RoutingService.AbandonRoute();
                            });
                            UpdateItemsOnMainThread();
                        }
                    };
                    dialog.Show();
                }
                else if (string.IsNullOrEmpty(driverOptions.VehicleId))
                {
                    var vehiclePage = VehicleValidationPage.Resolve(Container, submit: (string s) => onSuccess());
                    await Navigation.PushAsync(vehiclePage);
                }
                else
                {
                    onSuccess();
                }
            }
            else
            {
                onSuccess();
            }
        }

        private async Task ValidateVinToGeotab()
        {
            if (SettingsService.IsDeveloperOptionsEnabled)
            {
                var inputDialog = new InputDialog
                {
                    Title = "GeotabVinSync_InsertVin",
                    OkText = "Common_Confirm",
                    CancelText = "Common_Cancel"
                };

                inputDialog.Options.Add(new InputDialog.Option("GeotabVinSync_InsertVin"));
                inputDialog.OnOk = (List<string> texts) =>
                {
                    var options = Resolver.Resolve<IDriverOptionsService>().GetDriverOptions();
                    // Only one input option is added, so Last() is the single entered text.
                    options.VehicleId = texts.Last();
                    Resolver.Resolve<IDriverOptionsService>().SaveDriverOptions(options);
                    SendGeotabVinSync();
                };
                inputDialog.Show();
            }
            else
            {
                await SendGeotabVinSync();
            }
        }

        private async Task SendGeotabVinSync()
        {
            SetBusy(true);
            await GeotabVinSyncService.PairGeotabVin(Resolver.Resolve<IDriverOptionsService>().GetDriverOptions().VehicleId);
        }

        private async Task UnassignVinGeotab()
        {
            SetBusy(true);
            await GeotabVinSyncService.UnpairGeotabVin(GeotabVinSyncService.CurrentVin);
        }

        private async Task ProcessHOSStart()
        {
            var status = SmartFleetService?.GetStatus();
            if (status == null || status == SmartFleetServiceStatus.NotInstalled)
            {
                DialogBase dialog = new AlertDialog();
                dialog.Message = "Dashboard_SmartFleetNotInstalled";
                dialog.Show();
            } 
            else
            {
                await Task.Factory.StartNew(() =>
                {
                    Resolver.Resolve<IPlatformSpecificService>().OpenHOSApplication();
                });
            }

            SetStatusForButtons( true );
        }

        private async Task LaunchPage(Type type)
        {
            if (Container.Resolve(type) is Page pageToLaunch)
            {
                await Navigation.PushAsync(pageToLaunch);
            }
        }

        public void UpdateItems(IRoute route = null)
        {
            Logger.Information("Start updating listview items - Dashboard");
            var items = new XListTierModelCollection();

            bool isActivated = ActivationService.IsDeviceActivated();
            bool isPhoneNumberRegistrationPending = PhoneNumberService.PhoneNumberRegistrationPending;

            // A device that is not activated shows Activate. Phone verification is offered only
            // once the device is activated.
            if (!isActivated)
            {
                var itemModel = new XListTierModel()
                {
                    Image = "MainMenu_Activate.png",
                    Text = "Dashboard_Activate",
                    DetailText = "Dashboard_ActivateSub"
                };
                AddItem(items, itemModel, async () =>
                {
                    await LaunchPage(typeof(ActivationView));
                });
            }
            else if (isPhoneNumberRegistrationPending)
            {
                // Rebuilds the menu once phone registration finishes, so the verification row goes
                // away.
                Action completion = () =>
                {
                    UpdateItems();
                };

                var itemModel = new XListTierModel()
                {
                    Image = "MainMenu_VerifyPhoneNumber.png",
                    Text = "Dashboard_VerifyPhoneNumber",
                    DetailText = "Dashboard_VerifyPhoneNumberSub"
                };
                AddItem(items, itemModel, async () =>
                {
                    await PhoneNumberService.LaunchPhoneNumberRegistration(completion);
                });
            }

            var syncService = Resolver.Resolve<ISyncService>();
            bool isSynced = syncService.IsSynced;
            bool anyModeLoggedIn = AnyModeLoggedIn;
            var isRouteInService = RoutingService.IsRouteInService;

            bool is2020ModeReceiverOnly = Config.Is2020Mode &&
                                               Resolver.Resolve<IDriverOptionsService>().GetDriverOptions()
                                                   .UserIsReceiverOnly;
            // Example: an activated device with no phone verification pending, nobody logged in
            // and a mode other than trip manifest shows the Login row.
            if ((isActivated || isSynced) &&
                !isPhoneNumberRegistrationPending &&
                !anyModeLoggedIn && Config.ApplicationInfo.ApplicationMode != ApplicationMode.TripManifest)
            {
                var itemModel = new XListTierModel()
                {
                    Image = "MainMenu_Activate.png",
                    Text = "Dashboard_Login",
                    DetailText = "Dashboard_LoginSub"
                };
                AddItem(items, itemModel, OnLogin);
            }

            // Route request rows need a synced device and a logged-in driver, and are not shown in
            // LMD offload or DVSC mode.
            if (isSynced && anyModeLoggedIn &&
                Config.ApplicationInfo.ApplicationMode != ApplicationMode.LMD_Offload &&
                Config.ApplicationInfo.ApplicationMode != ApplicationMode.DVSC)
            {
                base.ResetBusy();

                if (!ScanRouteEnabled)
                {
                    if (!isRouteInService)
                    {
                        // The periodic finalize overlay is stopped only if no finalize sync is
                        // running; otherwise it is left up.
                        if (!Resolver.Resolve<ISyncService>().FinalizeSyncInProgress)
                        {
                            busySyncTokenSource?.Cancel();
                            SetBusy(false);
                        }
                        var itemModel = new XListTierModel()
                        {
                            Image = "MainMenu_Route.png",
                            Text = "Dashboard_RequestRoute",
                            DetailText = "Dashboard_NoRoute"
                        };
                        AddItem(items, itemModel, ProcessRequestRoute);

                        // Dropdown entry adds a second by-name request row next to the normal
                        // request row.
                        if (Config.ManualRouteEntry == ManualRouteEntry.DropdownEntry)
                        {
                            var itemModelRequestByName = new XListTierModel()
                            {
                                Image = "MainMenu_Route.png",
                                Text = "Dashboard_RequestRouteByName",
                                DetailText = "Dashboard_NoRoute"
                            };
                            AddItem(items, itemModelRequestByName, ProcessRequestRouteByName);
                        }
                    }
                }
                else
                {
                    // Scan Route appears when there is no route and the placeholder stop is not
                    // final. It also appears when the first stop in service is a started final
                    // depot and the placeholder is not final, which lets the next route be scanned
                    // at the depot.
                    bool dummyStopFinal = Resolver.Resolve<IScanRouteService>().GetDummyStop().HasFinalStatus;
                    var stop = GetRoute()?.StopsInService?.FirstOrDefault();
                    if ((!isRouteInService && !dummyStopFinal) ||
                        ((isRouteInService && stop?.IsFinalDepot == true && stop.IsStarted && !dummyStopFinal)))
                    {
                        var itemModel = new XListTierModel()
                        {
                            Image = "Scan.png",
                            Text = "Dashboard_ScanRoute",
                            DetailText = "Dashboard_ScanRouteDesc"
                        };
                        AddItem(items, itemModel, ProcessScanRoute);
                    }
                }
            }

            ActiveRouteItem = null; // set to null until route & trip is confirmed
            if (anyModeLoggedIn &&
                Config.ApplicationInfo.ApplicationMode != ApplicationMode.LMD_Offload &&
                isRouteInService)
            {
                if (route == null)
                    route = GetRoute();

                // The route row needs a trip with stops. Its title falls back to RouteId when the
                // route has no name.
                if (route?.ServicedTrip != null && route.ServicedTrip.HasStops)
                {
                    Logger.Information("Adding listview item - Dashboard, RouteId: {0}",
                        route.RouteId);
                    ActiveRouteItem = new XListTierModel()
                    {
                        Image = "MainMenu_Route.png",
                        Text = !string.IsNullOrEmpty(route.Name) ? route.Name : route.RouteId,
                        DetailText = GetTripCountInfo(route.ServicedTrip)
                    };
                    AddItem(items, ActiveRouteItem, ProcessTripManifest);
                }
            }

            if (anyModeLoggedIn && ActivationService.IsDeviceActivated()
                && Config.ApplicationInfo.ApplicationMode == ApplicationMode.DVSC)
            {
                var itemModel = new XListTierModel()
                {
                    Image = "asset_tractor.png",
                    Text = "Dashboard_SafetyCheck",
                    DetailText = "Dashboard_SafetyCheckSub"
                };
                AddItem(items, itemModel, async () =>
                {
                    await LaunchPage(typeof(DVSCDashboardView));
                });
            }

            // The HOS row needs sync and login and is hidden for 2020 receiver-only users.
            if (isSynced && anyModeLoggedIn && Config.HOSSSOEnabled && !is2020ModeReceiverOnly) 
            {
                var itemModel = new XListTierModel()
                {
                    Image = "ic_action_time.png",
                    Text = "Dashboard_HOSApplication",
                    DetailText = "Dashboard_HOSApplicationSub"
                };
                AddItem(items, itemModel, ProcessHOSStart);
            } 

            // 2020 receiver-only users get no GPS row. The reference is then nulled so
            // RefreshDashboard skips it.
            if (!is2020ModeReceiverOnly)
            {
                GPSMenuItem = new XListTierModel()
                {
                    Image = "MainMenu_Gps.png",
                    Text = "Dashboard_GPSStatus",
                    DetailText = GetGpsLocationLabel()
                };
                AddItem(items, GPSMenuItem, async () =>
                    {
                        await LaunchPage(typeof(GpsStatusPage));
                    }
                );
            }
            else
            {
                GPSMenuItem = null;
            }

            // The network row is shown only on an activated device and is nulled otherwise for the
            // same refresh reason.
            if (isActivated)
            {
                NetworkMenuItem = new XListTierModel()
                {
                    Image = "MainMenu_Comm.png",
                    Text = "Dashboard_CommunicationStatus",
                    DetailText = GetNetworkInfoLabel()
                };
                AddItem(items, NetworkMenuItem, async () =>
                    {
                        await LaunchPage(typeof(CommStatusView));
                    }
                );
            }
            else
            {
                NetworkMenuItem = null;
            }

            // Cleared first and set again only through CreateMsgCountMenuItem, so a hidden message
            // row is never refreshed. In 2020 mode the row also needs a route in service.
            MsgCountMenuItem = null;
            if (anyModeLoggedIn && Config.EnableTextMessage && !is2020ModeReceiverOnly)
            {
                if (!Config.Is2020Mode ||
                    (Config.Is2020Mode && isRouteInService))
                {
                    AddItem(items, CreateMsgCountMenuItem(), async () =>
                        {
                            await LaunchPage(typeof(TextMessagingPage));
                        }
                    );
                }
            }

            if (anyModeLoggedIn)
            {
                // The vehicle integration view model is built on every rebuild, and its own row is
                // added when the user qualifies. A null handler leaves that row's OnItemSelected
                // as its model set it.
                var geoTabViewModel = Container.BuildUp(new GeotabViewModel());
                if (geoTabViewModel.IsGeotabUser)
                {
                    AddItem(items, geoTabViewModel.DashboardItem, null);
                }
            }

            var scanningService = Resolver.Resolve<IScanningService>();
            // Scanner pairing is offered only on Android, in modes that allow scanning, when
            // pairing is enabled and no physical scanner is found or no scanning service resolves.
            if (Device.RuntimePlatform == Device.Android && Config.ModeAllowsScanning)
            {
                if (scanningService == null || !scanningService.HasPhysicalScanner())
                {
                    if (Config.PairExternalScanner)
                    {
                        var itemModel = new XListTierModel()
                        {
                            Image = "ScanBlueWL.png",
                            Text = "Dashboard_SelectScanner",
                            DetailText = "Dashboard_SelectBluetoothScanner"
                        };
                        AddItem(items, itemModel, async () =>
                        {
                            await LaunchPage(typeof(BluetoothDeviceListView));
                        });
                    }
                }
            }

            AddItem(items, new XListTierModel
            {
                Image = "MainMenu_About.png",
                Text = "Dashboard_About",
                DetailText = "Dashboard_AboutSub"
            }, async () =>
            {
                await LaunchPage(typeof(AboutView));
            });

            if (SettingsService.IsDeveloperOptionsEnabled)
            {
                AddItem(items, new XListTierModel
                {
                    Image = "Gear.png",
                    Text = "Settings_Developer",
                    DetailText = "Settings_DeveloperOptions"
                }, async () =>
                {
                    await LaunchPage(typeof(DeveloperPage));
                });
            }

            if (anyModeLoggedIn)
            {
                AddItem(
                    items,
                    new XListTierModel
                    {
                        Image = "MainMenu_Activate.png",
                        Text = "Dashboard_Logout",
                        DetailText = Localization.Format("Dashboard_LogoutSub", DriverName, DriverId)
                    },
                    OnLogoutButtonClicked);
            }

            // SetNewItems runs before SetBusy, so the re-enable done by SetBusy(false) reaches the
            // merged rows.
            SetNewItems(items);

            // Clears the overlay raised by UpdateItemsOnMainThread and re-enables rows, unless a
            // sync is still being awaited.
            SetBusy(awaitingSyncResponse);

            // Raised by hand because SetNewItems either replaces Items or edits it without
            // notifying.
            OnPropertyChanged("Items");
            Logger.Information("Update listview items finished - Dashboard");
        }

        private async Task ProcessScanRoute()
        {
            var reporterService = Resolver.Resolve<IAppCenterReporterService>();
            reporterService.TrackFeature(AppFeatures.FT_SCAN_ROUTE);
            await LaunchPage(typeof(ScanRoutePage));
        }

        private void AddItem(XListTierModelCollection items, XListTierModel item, Func<Task> onItemSelected)
        {
            if (item != null)
            {
                if (onItemSelected != null)
                {
                    item.OnItemSelected = async () =>
                    {
                        SetStatusForButtons(false);
                        await onItemSelected();
                    };
                }
                item.IsEnabled = true;
                Logger.Information("Adding Dashboard item: " + item.TextResourceId);
                items.Add(item);
            }
        }

        public override void SetBusy(bool isBusy, string busyTitle = null, bool cancelable = false, Action onCancel = null)
        {
            base.SetBusy(isBusy, busyTitle, cancelable, onCancel);
            if (isBusy == false)
            {
                SetStatusForButtons(true);
            }
        }

        public void SetStatusForButtons(bool status)
        {
            Items?.ForEach(i => i.IsEnabled = status);
        }

        private void SetNewItems(XListTierModelCollection newItems)
        {
            if (Items == null)
            {
                Items = newItems;
                return;
            }

            if (ExtDevice.OnPlatform(Android: false, Others: true))
            {
                Items.Overwrite(newItems, notify: false);
            }
            else
            {
                int count = 0;
                int removeListSize = Items.Count - newItems.Count;
                foreach (var item in newItems)
                {
                    if (count < Items.Count)
                    {
                        var currentItem = (XListTierModel)Items.ElementAt(count);
                        currentItem.Image = item.Image;
                        currentItem.Text = item.TextResourceId;
                        currentItem.DetailText = item.DetailTextResourceId;
                        currentItem.IsSelected = item.IsSelected;
                        currentItem.IsEnabled = item.IsEnabled;
                        currentItem.OnItemSelected = item.OnItemSelected;
                        // The status rows that RefreshDashboard updates are the ones on show.
                        GPSMenuItem = GPSMenuItem == item ? currentItem : GPSMenuItem;
                        NetworkMenuItem = NetworkMenuItem == item ? currentItem : NetworkMenuItem;
                        MsgCountMenuItem = MsgCountMenuItem == item ? currentItem : MsgCountMenuItem;
                    }
                    else
                    {
                        Items.Add(item);
                    }
                    count++;
                }

                if (removeListSize > 0)
                {
                    for (int i = 0; i < removeListSize; i++)
                    {
                        Items.RemoveAt(Items.Count - 1);
                    }
                }
            }
        }

        public string GetNetworkInfoLabel()
        {
            bool available = Resolver.Resolve<IPlatformSpecificService>().NetworkIsConnected();
            string statusStr = Localization.GetString(available ? "Common_Available" : "Common_NotAvailable");
            string commNetStr = Localization.GetString("Communication_Network");
            return Localization.Format("Dashboard_NetworkInfo", commNetStr, statusStr);
        }

        private string GetTripCountInfo(Trip trip)
        {
            return StopUtil.GetTripCountInfo(trip, Localization);
        }

        public async Task OnLogoutButtonClicked()
        {
            if (Config.SsoEnabled)
            {
                SetBusyForLogout();
                LoginService.SsoLogout();
            }
            else
            {
                await LogoutFromApp();
            }
        }

        protected async Task LogoutFromApp(bool isAuthExpiredLogout = false)
        {
            SetBusyForLogout();

            Resolver.Resolve<IGeosenseService>().CancelAutoArrive(null);
            Resolver.Resolve<IGeosenseService>().CancelAutoCompleteFinalDepot();

            RoutingService.StopPolling();
            // Example: end-of-trip logout enabled with a trip started gives true, but an
            // auth-expiry logout always gives false.
            LoginService.IsForceEndOfTripStarted = !isAuthExpiredLogout && Config.EnableLogoutAfterEOT && GetRoute()?.IsTripStarted == true;

            if (Config.NotDemoModeWithDVSC && !isAuthExpiredLogout)
            {
                (bool hasLoggedOut, string errorMsg) = await AlternateLoginService.Logout();
                if (hasLoggedOut)
                {
                    UpdateItems();
                    // The driver ID is cleared too unless the configuration remembers it.
                    LoginService.ResetDriverData(forceResetDriverID: !Config.RememberDriverID);
                    SetBusy(false);
                }
                else
                {
                    SetBusy(false);
                    new AltLoginErrorDialog(errorMsg, false).Show();
                }
            }
            else
            {
                LoginService.Logout();
            }

            if (!isAuthExpiredLogout)
            {
                var stopListViewModel = Resolver.Resolve<StopListViewModel>();

                if (stopListViewModel != null && !Config.IsMerchandiser)
                {
                    stopListViewModel.CurrentStopFilter = StopMenuFilter.IncompleteStops;
                }

                if (Config.EnableGeotabVinSync && !string.IsNullOrEmpty(GeotabVinSyncService.CurrentVin))
                {
                    await UnassignVinGeotab();
                }
            }

            LoggedIn = false;
        }

        private void SetBusyForLogout()
        {
            Device.BeginInvokeOnMainThread(() => SetBusy(true, "Dashboard_Logout"));
        }

        [SubscribesTo("StartReactivation")]
        public void OnFinishingReactivation(object sender, EventArgs e)
        {
            LoggedIn = false;
        }

        public void ReactivateDevice()
        {
            try
            {
                Resolver.Resolve<ISettingsService>().ReactivateDevice();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "ML Reactivate error");
                throw;
            }
        }

        public void PerformWirelessRouteUpdate()
        {
            var util = new RouteUtil(Container);
            util.StartManualPoll();
        }

        public PopupListDialog CreateToolBarDialog()
        {
            var dialog = new PopupListDialog();
            if (ActivationService.IsDeviceActivated())
            {
                dialog.AddOption("Dashboard_Reactivate", () =>
                {
                    // With activation bypass on, a yes/no dialog confirms reactivation. Otherwise
                    // a confirmation page must be passed first. Both paths reactivate on a worker
                    // thread, then open activation.
                    if (SettingsService.BypassActivation)
                    {
                        ConfirmationDialog d = new YesNoDialog
                        {
                            Title = "Dashboard_Reactivate",
                            Message = "Dashboard_ReactivateMessage",
                            OnOk = async () =>
                            {
                                await Task.Run(() =>
                                {
                                    ReactivateDevice();
                                });
                                await Navigation.PushAsync(Resolver.Resolve<ActivationView>());
                            }
                        };
                        d.Show();
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () => await Navigation.PushAsync(SafeConfirmationPage.Resolve(Container,
                            SafeConfirmationPageType.Reactivate, async () =>
                            {
                                await Task.Run(() =>
                                {
                                    ReactivateDevice();
                                });
                                await Navigation.PushAsync<ActivationView>();
                            })));
                    }
                });
            }

            if (Config.PollEnabled && Config.Is2020Mode && LoginService.IsLoggedIn && RoutingService.IsRouteInService)
            {
                dialog.AddOption("Common_WirelessRouteUpdate", async () =>
                {
                    new Toast("Common_WirelessRouteUpdateInProgress").Show();
                    await Task.Factory.StartNew(() =>
                    {
                        PerformWirelessRouteUpdate();
                    });
                });
            }

            if (SettingsService.IsDeveloperOptionsEnabled)
            {
                if (Config.EnableGeotabVinSync)
                {
                    dialog.AddOption("GeotabVinSync_TestGeotab", async () =>
                    {
                        await ValidateVinToGeotab();
                    });
                }
            }

            if (XrsHelper.XrsEnabled)
            {
                dialog.AddOption("XRS_MenuTitle", () =>
                {
                    XrsHelper.ShowXrsOptionsMenu();
                });
            }

            if (RoutingService.IsRouteInService && LoggedIn)
            {
                ConfigUtil util = new ConfigUtil(Container);
                util.AddVehicleChangeOption(dialog);
            }

            ToastAction toast = (string id) =>
            {
                new Toast(Localization.GetString(id)).Show();
            };
            // Three separate actions are queued on the UI thread in order: raise the overlay, send
            // the logs with a toast callback, and clear the overlay.
            dialog.AddOption("Dashboard_SendLogs", () =>
            {
                Device.BeginInvokeOnMainThread( () =>
                {
                    SetBusy(true, Localization.GetString("Dashboard_ProcessingLogs"));
                } );
                Device.BeginInvokeOnMainThread(() =>
                {
                    Resolver.Resolve<IPlatformSpecificService>().SendLogs(toast);
                });
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetBusy(false);
                });
            });
       
            ExtDevice.OnPlatform(
            Android: () =>
            {
                // do nothing
            },
            Others: () =>
            {
                
                dialog.AddOption("Dashboard_Close", () =>
                {
                    Resolver.Resolve<IScanningService>()?.ShutdownScanner();
                    Resolver.Resolve<IPlatformSpecificService>().CloseMLX();
                });
            });

            AddDemoModeOptions(dialog);

            if (Config.IsDemoMode)
            {
                dialog.AddOption("Dashboard_DemoModeConfig", () => Navigation.LaunchPageOnMainThread<DemoConfigPage>());
            }
            return dialog;
        }

        /// <summary>
        /// In demo mode the GPS prompt is shown only once per view model instance; outside demo
        /// mode the alert is shown on every call.
        /// </summary>
        private bool demoModeGpsChecked = false;
        public void CheckGpsStatus()
        {
            if (!Resolver.Resolve<IPlatformService>().IsGpsEnabled)
            {
                DialogBase dialog = null;
                if (Config.IsDemoMode)
                {
                    if (!demoModeGpsChecked)
                    {
                        demoModeGpsChecked = true;
                        dialog = new ConfirmationDialog();
                    }
                }
                else
                {
                    dialog = new AlertDialog();
                }

                if (dialog != null)
                {
                    dialog.Title = "Dashboard_GPSDisabled";
                    dialog.Message = "Dashboard_GPSDisabledMessage";
                    dialog.OnOk = OpenGpsSettings;
                    dialog.Show();
                }
            }
        }

        private void OpenGpsSettings()
        {
            Resolver.Resolve<IPlatformService>().OpenGpsSettings();
        }

        private XListTierModel CreateMsgCountMenuItem()
        {
            LastMessageCountLabel = GetMsgCountLabel();
            MsgCountMenuItem = new XListTierModel()
            {
                Image = "Comm_Message.png",
                Text = "Dashboard_TextMessages",
                DetailText = LastMessageCountLabel
            };
            return MsgCountMenuItem;
        }

        private string GetMsgCountLabel()
        {
            int unreadMsgCount = Resolver.Resolve<ITextMessageService>().UnreadMessagesCount;
            if (unreadMsgCount != 1)
            {
                return Localization.Format("Dashboard_MessageCount", unreadMsgCount);
            }
            return Localization.GetString("Dashboard_MessageCountOne");
        }


        /// <summary>
        /// Created on the first StartTimers call with SSO on, then reused by later starts and
        /// stopped in StopTimers.
        /// </summary>
        private SsoAuthExpiredUtil SsoAuthExpiredUtil { get; set; }
        public override void StartTimers()
        {
            base.StartTimers();
            PeriodicTask.Run(RefreshDashboard, new TimeSpan(0, 0, 0, 0, DASHBOARD_REFRESH_PERIOD_MSECS), TimerTokenSource.Token);
            if (Config.SsoEnabled)
            {
                if (SsoAuthExpiredUtil == null)
                {
                    SsoAuthExpiredUtil = new SsoAuthExpiredUtil();
                }
                SsoAuthExpiredUtil.StartTimer(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SsoLogoutWithoutSend( isAuthExpiredLogout: true );
                    });
                });
            }
        }

        public override void StopTimers()
        {
            SsoAuthExpiredUtil?.StopTimer();
            base.StopTimers();
        }

        public void RefreshDashboard()
        {
            if (IsCurrentPage)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (NetworkMenuItem != null)
                    {
                        NetworkMenuItem.DetailText = GetNetworkInfoLabel();
                    }

                    if (GPSMenuItem != null)
                    {
                        GPSMenuItem.DetailText = GetGpsLocationLabel();
                    }

                    if (MsgCountMenuItem != null)
                    {
                        MsgCountMenuItem.DetailText = LastMessageCountLabel;
                    }
                });
            }
        }

        [SubscribesTo("RouteUpdatePending", typeof(EventHandler<RouteUpdatePendingEventArgs>))]
        public void OnRouteUpdatePendingEvent(object sender, RouteUpdatePendingEventArgs e)
        {
            UpdateRequiredOnDepot = e.ApplyUpdateOnDepot;
            ShowRouteUpdateDialog();
        }

        public async Task ShowRouteUpdateDialog()
        {
            var routeUpdateManager = Resolver.Resolve<IRouteUpdateManager>();
            if (IsCurrentPage && routeUpdateManager.HasUpdate)
            {
                // Copied before the await so the value passed in stays fixed during the update.
                bool applyOnDepot = UpdateRequiredOnDepot;
                if (Config.Is2020Mode)
                {
                    var initiateFlow = RouteUpdateUiManager.ShowDialogIfPending(this);
                    routeUpdateManager.AddPostDiscardAction(initiateFlow);
                }
                else
                {
                    await Container.BuildUp(new RouteUpdateUtil()).StartInvokingRouteUpdates(this, applyOnDepot);
                    UpdateRequiredOnDepot = false;
                }
            }
        }

        [SubscribesTo("RouteUpdateApplied")]
        public void OnRouteUpdateAppliedEvent(object sender, System.EventArgs e)
        {
            SetBusy( false );
            RouteUpdateUiManager.ClearRouteUpdateInProgress();

            if ( IsCurrentPage )
            {
                Logger.Information( GetType().FullName + " Route updated - received RouteUpdateApplied" );
                // A local copy is kept because a rebuild may replace ActiveRouteItem before the
                // queued UI action runs.
                var registeredItem = ActiveRouteItem;
                if ( registeredItem != null )
                {
                    var route = GetRoute()?.ServicedTrip;
                    if ( route != null )
                    {
                        Device.BeginInvokeOnMainThread( () =>
                        {
                            registeredItem.DetailText = GetTripCountInfo( route );
                        } );
                    }
                }
            }
        }

        [SubscribesTo("AppThemeChanged")]
        public void OnAppThemeChanged(object sender, EventArgs e)
        {
            Items?.ForEach(item => item.UpdateBackground());
        }

        #region XRS
        protected void InitXrs()
        {
            Container.BuildUp( new XrsHelper() ).Initialize();
        }
        #endregion

        #region Geotab
        private void ShowVinSkip()
        {
            DialogBase dialog = new AlertDialog
            {
                Title = "GeotabVinSync_VehiclePairing",
                Message = "GeotabVinSync_SkipPairing"
            };
            dialog.Show();
        }

        #endregion
    }
}
