/*
 * Drives the login screen: it validates the entered driver ID and password, then dispatches a
 * login by application mode (demo, 2020, DVSC or delivery). If a route, scan route or inspection
 * is already active and the driver or center differs from the last one logged, it first asks for
 * confirmation, then abandons the route and any DVSC inspection. The driver ID and password live
 * in Config.DeviceInfo, so other services see what the user types. Login outcomes come back
 * through event-broker handlers, which clear the busy state, show alerts and switch the submit
 * button between normal login and set-password mode.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using System.ComponentModel;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class LoginViewModel : MlxViewModel
    {
        /// <summary>
        /// In demo mode every driver ID is stored with this prefix in front; a stored ID equal to
        /// just the prefix reads back as empty through DriverId.
        /// </summary>
        private const string DEMOPREFIX = "19696919";

        /// <summary>
        /// In demo mode, input of the form id#path is split on this character into the driver ID
        /// and Config.DeviceInfo.DemoWebPath.
        /// </summary>
        private const char DemoPathDelimiter = '#';

        [Unity.Dependency]
        public ILoginService LoginService { get; set; }

        [Unity.Dependency]
        public IPollService PollService { get; set; }

        [Unity.Dependency]
        public IRoutingService RoutingService { get; set; }

        [Unity.Dependency]
        public IMLFileSystemService FileSystem { get; set; }

        /// <summary>
        /// Holds whichever of LoginCommand or SetPasswordCommand is currently bound to the submit
        /// button.
        /// </summary>
        private Command submitButtonCommand;

        private string submitButtonText;

        /// <summary>
        /// Backs IsDriverIdRequired; when false, ValidateDriverId skips its checks, as in
        /// set-password mode.
        /// </summary>
        private bool isDriverIdVisible = true;
        /// <summary>
        /// Resource key for the password label; HandlePasswordReset and ResetLoginUi switch it
        /// between the login and set-password keys.
        /// </summary>
        private string passwordLabel = "Login_Password";
        /// <summary>
        /// Null until first read; the CenterKey getter then fills it from the last polled center
        /// key.
        /// </summary>
        private string centerKey;

        /// <summary>
        /// Resolved from the container on every access rather than injected.
        /// </summary>
        public IAlternateLoginService DvscLoginService => Resolver.Resolve<IAlternateLoginService>();

        public LoginViewModel()
        {
            submitButtonText = Localization.GetString("Common_Login");
            SetPasswordCommand = new Command(OnSetPassword);
            // The login command can only execute while DriverId is non-empty; the DriverId setter
            // calls ChangeCanExecute so the button state follows typing.
            SubmitButtonCommand = LoginCommand = new Command(OnLoginButtonClicked, () => !string.IsNullOrEmpty(DriverId));
        }

        private Command LoginCommand { get; }

        private Command SetPasswordCommand { get; }

        public void OnLoginButtonClicked()
        {
            try
            {
                // Null becomes an empty string so Validate and the comparisons below never see
                // null.
                DriverId = DriverId?.Trim() ?? "";
                if (!Validate())
                {
                    return;
                }

                // The domain is appended only after validation, so checks see the ID as typed and
                // the login compares and sends the full SSO name.
                AppendSsoDomainIfNeeded();
                // Raised here as well because the view must show the trimmed and possibly extended
                // ID even when AppendSsoDomainIfNeeded changed nothing.
                this.OnPropertyChanged(nameof(DriverId));

                bool potentialDriverChange = false;
                // A driver change only matters when there is work to lose: a route in service in
                // delivery mode, scan route enabled, or an inspection in progress.
                if ((RoutingService.IsRouteInService && Config.IsDeliveryMode) ||
                    Config.ScanRouteEnabled || InspectionService.IsInspectionInProgress)
                {
                    string driverId = PollService.GetLastLoggedDriverId();
                    if (!string.IsNullOrEmpty(driverId))
                    {
                        // Example: the last driver "ABC" and the entered "abc" match outside 2020
                        // mode, but not in 2020 mode, where the comparison is exact.
                        if (!IsLastDriverMatch(driverId))
                        {
                            potentialDriverChange = true;
                        }
                        else if (Config.Is2020Mode)
                        {
                            // In 2020 mode the same driver at a different center also counts as a
                            // change; CenterKey falls back to the last polled key, so an untouched
                            // field always matches.
                            string centerKey = PollService.GetLastCenterKey();
                            if (!CenterKey.Equals(centerKey))
                            {
                                potentialDriverChange = true;
                            }
                        }
                    }
                }

                if (potentialDriverChange)
                {
                    // Both confirmation paths end in VerifyDiscardRouteAndInspection, which
                    // abandons the current work before logging in; cancelling either one leaves
                    // the route untouched and no login happens.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // With activation bypassed a simple dialog is enough; otherwise the
                        // SafeConfirmationPage of type NewDriver is pushed instead.
                        if (SettingsService.BypassActivation)
                        {
                            DialogBase confirmationDialog = new ConfirmationDialog()
                            {
                                Message = Config.Is2020Mode ? "Login_ConfirmDriverOrCenterChange" : "Login_ConfirmDriverChange",
                                OnOk = async () =>
                                {
                                    await VerifyDiscardRouteAndInspection();
                                }
                            };
                            confirmationDialog.Show();
                        }
                        else
                        {
                            await this.Navigation.PushAsync(SafeConfirmationPage.Resolve(Container, SafeConfirmationPageType.NewDriver,
                                                                                         async () => await VerifyDiscardRouteAndInspection()));
                        }
                    });
                }
                else
                {
                    PerformLogin();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Login exception");
            }
        }

        /// <summary>
        /// If inspection is in progress, verify and abandon if needed, then proceed with route abandon.
        /// </summary>
        private async Task VerifyDiscardRouteAndInspection()
        {
            // The inspection is only abandoned in DVSC mode; in other modes an inspection in
            // progress still triggers the confirmation but is left as is.
            if(InspectionService.IsInspectionInProgress && Config.IsDVSC)
            {
                //in dvsc mode, abandon inspection if driver id change is confirmed
                await InspectionService.AbandonInspection();
            }

            // Runs after the inspection is abandoned so the route is discarded second and the
            // login third.
            AbandonRouteAndLogin();
        }

        private bool IsLastDriverMatch(string lastDriver)
        {
            return Config.Is2020Mode ? DriverId.Equals(lastDriver) : DriverId.ToLower().Equals(lastDriver.ToLower());
        }

        private void AppendSsoDomainIfNeeded()
        {
            if (Config.SsoEnabled && 
                !string.IsNullOrEmpty(DriverId) && 
                !DriverId.Contains("@"))
            {
                string domain = Config.SsoDomain;

                if (!string.IsNullOrEmpty(domain))
                {
                    if (!domain.StartsWith("@"))
                    {
                        DriverId += "@";
                    }

                    DriverId += domain;
                }
            }
        }
        
        /// <summary>
        /// Async void, so nothing awaits it; failures in route abandonment, timer cancellation or
        /// login are caught and logged here. The break timer is cancelled before PerformLogin so no
        /// break from the discarded route keeps running for the new driver.
        /// </summary>
        private async void AbandonRouteAndLogin()
        {
            try
            {
                RouteUtil rUtil = new RouteUtil(Container);
                await rUtil.AbandonRoute();

                var breakTimer = Resolver.Resolve<IBreakTimer>();
                breakTimer.CancelTimer();

                PerformLogin();
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
            }
        }

        /// <summary>
        /// The busy indicator is raised before dispatch; each branch or the login event handlers
        /// are responsible for clearing it. Demo mode takes precedence over every other mode flag.
        /// </summary>
        private void PerformLogin()
        {
            try
            {
                SetBusyEx(true, "Login_Logging");

                if (Config.IsDemoMode)
                {
                    StartLoginTask();
                }
                else if (Config.Is2020Mode)
                {
                    PerformFoodModeLogin();
                }
                else if (Config.IsDVSC)
                {
                    PerformDvscModeLogin();
                }
                else
                {
                    PerformDeliveryModeLogin();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
            }
        }

        /// <summary>
        /// Without a network, an offline login is allowed only when a route is in service and the
        /// entered ID matches the last logged driver, ignoring case. The stored driver name is
        /// reused because no server can supply it.
        /// </summary>
        protected void PerformDeliveryModeLogin()
        {
            if (!NetworkIsConnected())
            {
                string driverId = PollService.GetLastLoggedDriverId();
                if (RoutingService.IsRouteInService && driverId.ToLower().Equals(DriverId.ToLower()))
                {
                    string driverName = PollService.GetLastLoggedDriverName();
                    LoginService.LoginOffline(DriverId, driverName);
                }
                else
                {
                    // The alert clears the busy indicator only when the user dismisses it.
                    ShowNoNetworkAlert();
                }
            }
            else
            {
                StartLoginTask();
            }
        }

        /// <summary>
        /// A 2020-mode login can proceed offline only if a route is in service; that flag is handed
        /// to the alternate login service before the login task starts.
        /// </summary>
        protected void PerformFoodModeLogin()
        {
            //FOOD: Offline Login Allowed, when the RouteInService
            if (NetworkIsConnected() || RoutingService.IsRouteInService)
            {
                DvscLoginService.IsRouteInServiceForFoodOfflineLogin = RoutingService.IsRouteInService;
                StartLoginTask();
            }
            else
            {
                ShowNoNetworkAlert();
            }
        }

        /// <summary>
        /// Unlike the other modes, the DVSC login is awaited inline and its (success, message)
        /// result is handled here instead of through login events.
        /// </summary>
        protected async Task PerformDvscModeLogin()
        {
            if (NetworkIsConnected())
            {
                (bool isSucceed, string errorMessage) = await DvscLoginService.Login(DriverId);

                //DVIC: set busy false right now, otherwise the busy indicator might popup later in the next page
                SetBusy(false);

                if (isSucceed)
                {
                    // On success the login page is popped before any auth ticket work begins.
                    await Navigation.PopAsync();

                    //4060818 - For DVIR Devices - Correct Login to V1 Using User ID 

                    var authTicketService = Resolver.Resolve<IAuthTicketService>();
                    // A missing or invalid auth ticket is requested right after login. The busy
                    // indicator is raised again with its own message, and the request is marked as
                    // foreground.
                    if (!authTicketService.IsValidAuthTicket)
                    {
                        SetBusyEx(true, "Common_RequestingAuthTicket");
                        authTicketService.RequestAuthTicket(false);
                        IsAuthTicketRequestInForeground = true;
                    }
                }
                else
                {
                    //Note: DVSC: on HomePage, check IsNetWorkConnection when it appears
                    var dialog = new AltLoginErrorDialog(errorMessage, true);
                    // The failure dialog shows the message returned by the alternate login
                    // service.
                    dialog.Show();
                }
            }
            else
            {
                ShowNoNetworkAlert();
            }
        }

        protected void StartLoginTask()
        {
            // The center key is copied into DeviceInfo first so the login call picks up the value
            // entered on this screen.
            Config.DeviceInfo.CenterKey = CenterKey;

            // Runs on the thread pool so the UI stays responsive; the result is not observed here,
            // and the handlers below react to the login events.
            System.Threading.Tasks.Task.Run(() =>
            {
                this.LoginService.Login(DriverId, false);
            });
        }

        protected bool NetworkIsConnected()
        {
            INetworkService ns = Container.Resolve<INetworkService>();
            // The connection details are logged on every check to help diagnose failed logins.
            Logger.Information($"Login -- Connection state: {ns.GetConnectionStatusInfo()}");
            return ns.IsConnected;
        }

        protected void ShowNoNetworkAlert()
        {
            Alert("Common_NoNetwork", "Login_NoConnection", alertCommand: () =>
            {
                SetBusy(false);
            });
        }

        /// <summary>
        /// Reached through SetPasswordCommand while the screen is in set-password mode. Validate
        /// runs first and its result is read from IsValid. Reachability is checked with
        /// NetworkInterface rather than the INetworkService used by the login paths.
        /// </summary>
        public void OnSetPassword()
        {
            Validate();
            if (!IsValid)
            {
                return;
            }
            SetBusyEx(true, "Login_Logging");

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // The password reset call runs off the UI thread; busy stays set until a handler
                // such as HandlePasswordReset clears it.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    LoginService.ResetPassword();
                });
            }
            else
            {
                ShowNoNetworkAlert();
            }
        }

        /// <summary>
        /// Puts the screen into set-password mode: the password is cleared, the driver ID is no
        /// longer validated, and the submit button runs OnSetPassword. ResetLoginUi reverses every
        /// one of these changes.
        /// </summary>
        public void HandlePasswordReset(string alertTextRscId)
        {
            ResetBusy();
            Alert(alertTextRscId, "Login_Fail");
            Password = string.Empty;
            PasswordLabel = "Login_SetPassword";
            SubmitButtonText = Localization.GetString("Login_LoginNew");
            IsDriverIdRequired = false;
            SubmitButtonCommand = SetPasswordCommand;
        }

        /// <summary>
        /// Restores normal login mode. The password is kept unless clearPassword is true, so
        /// failures from a wrong password can wipe it while other resets preserve it.
        /// </summary>
        public void ResetLoginUi(bool clearPassword = false)
        {
            if (clearPassword)
            {
                Password = string.Empty;
            }
            PasswordLabel = "Login_Password";
            SubmitButtonText = Localization.GetString("Login_Login");
            IsDriverIdRequired = true;
            SubmitButtonCommand = LoginCommand;
        }

        [SubscribesTo("LoginSuccessfull", typeof(EventHandler<LoginSuccessfulEventArgs>))]
        public void OnLoginSuccessfull(object sender, LoginSuccessfulEventArgs e)
        {
            // IsBusy is set only by a login started on this screen, so the decryption service is
            // notified only for foreground logins, not background ones.
            if (IsBusy)
            {
                SetBusy(false);

                // IN3-9181/2 Only notify User Decryption Service that we are waiting for decryption if login was triggered in foreground, not for background encrypted login
                if (Config.FieldEncryptEnabled)
                {
                    Container.Resolve<IFieldEncryptionService>().WaitingForDecryption();
                }
            }
            ResetLoginUi();

            //Note: For new driver, this xrs login was handled when the OS logged in.
            string previousLogin = Resolver.Resolve<ISsoService>().UserProfile?.UserName;
            // The XRS login runs when no SSO user profile name exists or it equals the current
            // driver ID; otherwise it is skipped.
            if (string.IsNullOrEmpty(previousLogin) || previousLogin == DriverId)
            {
                Container.BuildUp(new XrsHelper()).Login(null, false);
            }
            
            if (Config.IsDeliveryMode || Config.Is2020Mode)
            {
                IRoutingService routingService = Container.Resolve<IRoutingService>();
                var isRouteInService = routingService.IsRouteInService;

                // The logger ini file is written with the driver and center only when no route is
                // in service, in delivery or 2020 mode.
                if(!isRouteInService)
                {
                    Container.Resolve<LoggerIniService>().WriteIniFile(DriverId, CenterKey);
                }
            }
        }

        [SubscribesTo("LoginUnsuccessfull", typeof(EventHandler<LoginUnsuccessfulEventArgs>))]
        public void OnLoginUnSuccessfull(object sender, LoginUnsuccessfulEventArgs e)
        {
            //if we are not in login screen it means that we are no in login phase
            if (!IsCurrentPage)
            { return; }

            // Busy is cleared before the dialog is shown, and the UI is reset without clearing the
            // password.
            ResetBusy();
            LoginFailedDialog.ShowIfNeeded(e);
            ResetLoginUi();
        }

        [SubscribesTo("PasswordReset")]
        public void OnPasswordReset(object sender, EventArgs e)
        {
            HandlePasswordReset("Login_PwdReset");
        }

        [SubscribesTo("PasswordSet")]
        public void OnPasswordSet(object sender, EventArgs e)
        {
            HandlePasswordReset("Login_PwdSet");
        }

        [SubscribesTo("PasswordExpired")]
        public void OnPasswordExpired(object sender, EventArgs e)
        {
            HandlePasswordReset("Login_PasswordExpired");
        }

        [SubscribesTo("DefaultError", typeof(EventHandler<ErrorCodeEventArgs>))]
        public void DefaultError(object sender, ErrorCodeEventArgs e)
        {
            // The error code is logged, and the failure dialog is built from the event args.
            ShowAlert(() =>
            {
                Logger.Error($"Login error: {e.ErrorCode}");
                new LoginFailedDialog(e).Show();
            });
        }

        [SubscribesTo("PasswordRequired")]
        public void OnPasswordRequired(object sender, EventArgs e)
        {
            ShowAlert("Login_PwdRequired");
        }

        [SubscribesTo("InvalidPassword")]
        public void OnInvalidPassword(object sender, EventArgs e)
        {
            ShowAlert("Login_PasswordInvalid");
        }

        [SubscribesTo("InvalidMessage")]
        public void OnInvalidMessage(object sender, EventArgs e)
        {
            ShowAlert("Login_MessageInvalid");
        }

        /// <summary>
        /// Shared handler for password and message failures: the resource key is shown under the
        /// Login_Fail title by default.
        /// </summary>
        private void ShowAlert(string message, string title = "Login_Fail")
        {
            ShowAlert(() =>
            {
                Alert(message, title);
            });
        }

        /// <summary>
        /// Order: busy is cleared, the caller's alert runs, then the UI returns to login mode with
        /// the password cleared.
        /// </summary>
        private void ShowAlert(System.Action action)
        {
            ResetBusy();

            action.Invoke();

            ResetLoginUi(true);
        }

        [SubscribesTo("AccountLock")]
        public void OnAccountLock(object sender, EventArgs e)
        {
            ResetBusy();
            // Dismissing the locked-account alert pops the login page; the password is cleared
            // either way.
            Alert("Login_AccountLocked", "Login_Fail", alertCommand: async () =>
            {
                await Navigation.PopAsync();
            });
            ResetLoginUi(true);
        }

        [SubscribesTo("SsoPassword", typeof(EventHandler<SsoPasswordEventArgs>))]
        public void OnSsoPassword(object sender, SsoPasswordEventArgs args)
        {
            // The password entered in the SSO dialog is stored in DeviceInfo, so the Password
            // property shows it, and it is also put on the event args. Those args are then sent as
            // a basic login request. Cancelling only clears the busy indicator.
            var dialog = new SsoPasswordDialog()
            {
                Username = args.DriverId,
                OnPassword = (pw) =>
                {
                    Config.DeviceInfo.DriverPassword = pw;
                    args.Password = pw;
                    Resolver.Resolve<ISsoService>().SendBasicLoginRequest(args);
                },
                OnCancel = () => SetBusyEx(false)
            };
            dialog.Show();
        }

        #region Bind Props

        public Command SubmitButtonCommand
        {
            get => submitButtonCommand;
            set
            {
                // Change notification is raised only when a different command is assigned, so
                // repeated resets don't rebind the button.
                if (submitButtonCommand != value)
                {
                    submitButtonCommand = value;
                    OnPropertyChanged("SubmitButtonCommand");
                }
            }
        }

        public string SubmitButtonText
        {
            get => submitButtonText;
            set
            {
                if (submitButtonText != value)
                {
                    submitButtonText = value;
                    OnPropertyChanged("SubmitButtonText");
                }
            }
        }

        /// <summary>
        /// A numeric keyboard is used only on non-iOS devices in merchandiser mode; every other
        /// case gets the default keyboard.
        /// </summary>
        public Keyboard LoginKeyboard => ExtDevice.iOS || !Config.IsMerchandiser ? Keyboard.Create(KeyboardFlags.None) : Keyboard.Numeric;

        public bool IsCenterRequired => Config.Is2020Mode;

        public string CenterLabel => "Login_Center";

        public string CenterPlaceholder => "Login_CenterPlaceholder";
        
        public string CenterKey
        {
            // Lazy load: when the stored value is null, the last polled center key is fetched and
            // cached. A null result is fetched again on the next read.
            get => centerKey ?? (centerKey = PollService.GetLastCenterKey());
            set
            {
                if (centerKey != value)
                {
                    centerKey = value;
                    OnPropertyChanged("CenterKey");
                }
            }
        }

        public bool IsDriverIdRequired
        {
            get => isDriverIdVisible;
            // Raises a change notification on every assignment, even if the value is unchanged.
            set
            {
                isDriverIdVisible = value;
                OnPropertyChanged("IsDriverIdRequired");
            }
        }


        public string DriverIdLabel => "Login_DriverId";

        public string DriverIdPlaceholder => "Common_DeviceIDPlaceHolder";

        public string DriverId
        {
            get
            {
                // Reading the ID clears a stored value equal to DEMOPREFIX alone, so a bare prefix
                // is never shown or treated as a real ID.
                if (Config.DeviceInfo.DriverId == DEMOPREFIX)
                {
                    Config.DeviceInfo.DriverId = string.Empty;
                }
                return Config.DeviceInfo.DriverId;
            }
            set
            {
                if (Config.DeviceInfo.DriverId != value)
                {
                    // The value is written straight into Config.DeviceInfo, which the login
                    // services read. Old validation errors are cleared, and the submit command's
                    // enabled state is refreshed.
                    Config.DeviceInfo.DriverId = value;
                    OnPropertyChanged("DriverId");
                    ClearErrors();
                    SubmitButtonCommand.ChangeCanExecute();
                }
            }
        }

        public bool IsPasswordRequired => Config.PasswordRequired;

        public string PasswordLabel
        {
            get => passwordLabel;
            set
            {
                if (passwordLabel != value)
                {
                    passwordLabel = value;
                    OnPropertyChanged("PasswordLabel");
                }
            }
        }
        public string PasswordPlaceholder => "Common_PasswordPlaceHolder";

        public string Password
        {
            // The password is kept in Config.DeviceInfo too, where the SSO dialog writes it as
            // well.
            get => Config.DeviceInfo.DriverPassword;
            set
            {
                if (Config.DeviceInfo.DriverPassword != value)
                {
                    Config.DeviceInfo.DriverPassword = value;
                    OnPropertyChanged("Password");
                    ClearErrors();
                }
            }
        }

        public string AppVersionLabel => "Common_ApplicationVersion";
        public string AppVersion => Config.ApplicationInfo.AppVersion;
        public string AppModeLabel => "Common_ApplicationMode";
        public string AppMode => Localization.GetEnumString(Config.ApplicationInfo.ApplicationMode);
        public string OrgIdLabel => "Common_OrganisationID";
        public string OrgId => Config.DeviceInfo.OrgId;
        public string GroupNameLabel => "Common_GroupNameDescription";
        public string GroupName => Config.DeviceInfo.GroupName;
        public string DeviceIdLabel => "Common_DeviceID";
        public string DeviceId => Config.DeviceInfo.DeviceId;

        #endregion Bind Props

        /// <summary>
        /// Runs only outside 2020 mode and only when a password is required; otherwise it returns
        /// true. Errors are recorded through SetError: empty input, input shorter than
        /// RequiredPasswordLength, or input that fails the type rules.
        /// </summary>
        public bool ValidatePassword()
        {
            bool passwordIsvalid = true;

            if (!Config.Is2020Mode && IsPasswordRequired)
            {
                passwordIsvalid = false;
                if (!string.IsNullOrEmpty(Password))
                {
                    if (Password.Length >= Config.RequiredPasswordLength)
                    {
                        char[] chars = Password.ToCharArray();
                        // 0 => Alphanumeric, 1 => Numeric, 2 => Alphanumeric Mixed Case with Symbol
                        switch (Config.PasswordType)
                        {
                            // Example: "abc123" passes; "abc" fails for lack of a digit, and
                            // "abc-12" fails because '-' is not a letter or digit.
                            case 0:
                                passwordIsvalid = chars.Any(c => char.IsDigit(c))
                                               && chars.Any(c => char.IsLetter(c))
                                               && chars.All(c => char.IsLetterOrDigit(c));
                                break;
                            case 1:
                                // Example: "1234" passes; "12a4" fails.
                                passwordIsvalid = chars.All(c => char.IsDigit(c));
                                break;
                            case 2:
                                // Example: "Ab1!" passes, since it has a digit, a lowercase
                                // letter, an uppercase letter and a symbol; "Ab12" fails for lack
                                // of a symbol.
                                passwordIsvalid = chars.Any(c => char.IsDigit(c))
                                               && chars.Any(c => char.IsLower(c))
                                               && chars.Any(c => char.IsUpper(c))
                                               && chars.Any(c => !(char.IsLetterOrDigit(c)));
                                break;
                            default:
                                // An unknown type leaves the result false, so the invalid-password
                                // error below is also set.
                                Logger.Error($"PasswordType '{Config.PasswordType}' is not valid");
                                break;
                        }
                        if (!passwordIsvalid)
                        {
                            SetError("Login_PasswordInvalid");
                        }
                    }
                    else
                    {
                        SetError("Login_PasswordLength", new object[] { Config.RequiredPasswordLength });
                    }
                }
                else
                {
                    SetError("Login_EnterPassword");
                }
            }
            return passwordIsvalid;
        }

        /// <summary>
        /// Skipped entirely in set-password mode. Outside demo mode, any non-empty ID passes here
        /// and the server decides. The demo web path is cleared on every run, so a stale path never
        /// carries over.
        /// </summary>
        public bool ValidateDriverId()
        {
            bool driverIdIsValid = true;
            if (IsDriverIdRequired)
            {
                driverIdIsValid = false;
                Config.DeviceInfo.DemoWebPath = string.Empty;

                if (!string.IsNullOrEmpty(DriverId))
                {
                    driverIdIsValid = !Config.IsDemoMode; // a live ID is checked by the server
                    //For Demo Mode, the driver id is hard coded with DEMOPREFIX
                    if (Config.IsDemoMode)
                    {
                        if (!DriverId.StartsWith(DEMOPREFIX))
                        {
                            // Example: an entered ID "123" becomes DEMOPREFIX followed by "123";
                            // an ID already starting with the prefix is left as is.
                            DriverId = DEMOPREFIX + DriverId;
                        }
                        if (DriverId.Length > DEMOPREFIX.Length)
                        {
                            // check if the scan route are to read from a demo path
                            // appending with '#' in driver.cs  e.g. 1969691959#d:\Demo111\xls
                            if (DriverId.Contains(DemoPathDelimiter))
                            {
                                // Example: "P123#path" splits into the ID "P123" and the demo web
                                // path "path"; any text after a second '#' is dropped.
                                string[] driverAndWebPath = DriverId.Split(DemoPathDelimiter);
                                DriverId = driverAndWebPath[0];
                                Config.DeviceInfo.DemoWebPath = driverAndWebPath[1];
                                Logger.Information($"Demo web path: {Config.DeviceInfo.DemoWebPath}");
                            }
                            // if demo path is not an xls file or local path exists, set driver id as a demo driver
                            if (FileSystem.IsDemoDriver(DriverId) || !string.IsNullOrEmpty(Config.DeviceInfo.DemoWebPath))
                            {
                                var driverOptionsService = Container.Resolve<IDriverOptionsService>();
                                DriverOptions driverOptions = driverOptionsService.GetDriverOptions();
                                driverOptions.UserId = DriverId;
                                driverOptions.CanReceive = Config.Is2020Mode;
                                driverOptions.CanService = Config.Is2020Mode;
                                driverOptionsService.SaveDriverOptions(driverOptions);
                                driverIdIsValid = true;
                            }
                            else
                            {
                                SetError("Login_IdNotRecognized");
                            }
                        }
                        else
                        {
                            SetError("Login_EnterDriverId");
                        }
                    }
                }
                else
                {
                    SetError("Login_EnterDriverId");
                }
            }
            return driverIdIsValid;
        }

        /// <summary>
        /// The driver ID is checked first, and the password is checked only if that passes. The
        /// result is the base class's IsValid, which reflects the errors set by the checks.
        /// ClearErrors runs only when both checks pass.
        /// </summary>
        public override bool Validate()
        {
            if (ValidateDriverId() && ValidatePassword())
            {
                ClearErrors(); // In case a non-validation error is raised later
            }

            return IsValid;
        }
    }
}
