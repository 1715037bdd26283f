/*
 * Drives the device activation screen, reading and writing its fields straight into the shared
 * Config device and application info. LoadData must run first: it fills defaults, forces a
 * disallowed environment back to Production, remembers the starting environment and builds the two
 * enum binders that the environment and app mode properties go through. Each field setter
 * revalidates, and OnSubmit runs ActivationService.ActivateDevice on a background task. The result
 * comes back through event broker subscriptions: a failure event clears the busy state and shows a
 * dialog, and a sync success event resets tables if the environment changed, then navigates.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using GARVEVEX.Foundation.Ui.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ActivationViewModel : MlxViewModel
    {
        [Unity.Dependency]
        public IActivationService ActivationService { get; set; }

        #region Developer mode

        public bool IsDeveloperMode => SettingsService.IsDeveloperOptionsEnabled;

        #endregion

        #region Required properties

        // ReSharper disable UnusedMember.Global
        public void LoadData()
        {
            // For demo apps need make this work
            Config.DeviceInfo.DemoWebPath = string.Empty;

            // Only an empty name is replaced, so a name the user typed before is kept.
            if (string.IsNullOrEmpty(Config.DeviceInfo.DeviceName))
            {
                // Default it to the device name
                Config.DeviceInfo.DeviceName = Resolver.Resolve<IPlatformSpecificService>().GetDeviceName();
            }

            // A stored Dev or Qual environment without developer options fails the filter, so it
            // is replaced by Production before the binder and CurrentEnvironment are set.
            if (!EnvironmentFilter(Config.ApplicationInfo.Environment))
            {
                Config.ApplicationInfo.Environment = Mobile.Core.Enums.Environment.Production;
            }

            // Captured after the Production fallback, so EnvironmentChanged compares later picks
            // against the value the screen actually opened with.
            CurrentEnvironment = Config.ApplicationInfo.Environment;
            // The binder reads and writes Config.ApplicationInfo.Environment through these
            // delegates, so a picker change goes straight into the config.
            EnvironmentBinder = new EnumBinder<Mobile.Core.Enums.Environment>(() => Config.ApplicationInfo.Environment,
                                                                       env => Config.ApplicationInfo.Environment = env,
                                                                       Localization);
            AppModeBinder = new EnumBinder<ApplicationMode>(() => Config.ApplicationInfo.ApplicationMode,
                                                            appMode => Config.ApplicationInfo.ApplicationMode = appMode,
                                                            Localization);

            // Passing false makes GetError return empty messages, so the first check of an empty
            // form reports no error text.
            ValidateEnties(false);
        }
        // ReSharper restore UnusedMember.Global

        #endregion

        #region SubmitButtonText

        public override string SubmitButtonText => Localization.GetString("Activation_Activate");

        #endregion

        #region IsCredentialGroupVisible - for demo apps

        public bool IsCredentialGroupVisible => !Config.IsDemoMode;

        #endregion

        #region Environment

        /// <summary>
        /// Null until LoadData runs, so SelectedEnvironment, Environments and EnvironmentChanged
        /// depend on LoadData being called first.
        /// </summary>
        private EnumBinder<Mobile.Core.Enums.Environment> EnvironmentBinder;

        /// <summary>
        /// nameof yields the resource key name itself, not the localized text.
        /// </summary>
        public string EnvironmentLabel => nameof(Resx.Common_SelectEnvironmentText);
        public string EnvironmentPlaceholder => nameof(Resx.Common_EnvironmentTitle);

        public string SelectedEnvironment
        {
            get => EnvironmentBinder.Value;
            set
            {
                // The equality guard stops repeated picker writes from raising notifications and
                // validation again.
                if (EnvironmentBinder.Value == value)
                {
                    return;
                }

                EnvironmentBinder.Value = value;
                // These two depend on Config.IsDemoMode, so they are raised again so the bindings
                // read them afresh after the environment changes.
                OnPropertyChanged(nameof(IsCredentialGroupVisible)); // For demo apps
                OnPropertyChanged(nameof(IsAppModeVisible));
                OnPropertyChanged(nameof(SelectedEnvironment));
                Validate();
            }
        }

        /// <summary>
        /// Used to get options for picker
        /// </summary>
        public List<string> Environments => EnvironmentBinder.GetOptions(EnvironmentFilter);

        /// <summary>
        /// Filters supported dropdown list values
        /// </summary>
        /// <param name="env">Supported environment</param>
        /// <returns>Environment available for selection</returns>
        private bool EnvironmentFilter(Mobile.Core.Enums.Environment env)
        {
            // && binds tighter than ||, so this is (not Dev and not Qual) or developer mode; for
            // example Qual with developer options off gives false, and Production always gives
            // true.
            return env != Mobile.Core.Enums.Environment.Dev && env != Mobile.Core.Enums.Environment.Qual || IsDeveloperMode;
        }

        /// <summary>
        /// Keeps track of current environment and controls application restartup
        /// </summary>
        private Mobile.Core.Enums.Environment CurrentEnvironment { get; set; }

        /// <summary>
        /// True when the binder's current enum value differs from the one captured in LoadData;
        /// OnSyncSuccessful uses it to decide whether to reset tables.
        /// </summary>
        private bool EnvironmentChanged => !(CurrentEnvironment == EnvironmentBinder.EnumValue);

        #endregion

        #region AppMode

        private EnumBinder<ApplicationMode> AppModeBinder;

        public bool IsAppModeVisible => Config.IsDemoMode;
        public string AppModeLabel => nameof(Resx.Common_ApplicationMode);
        public string AppModePlaceholder => nameof(Resx.Common_ApplicationModeText);
        /// <summary>
        /// Unlike Environments, no filter is passed, so all application modes are offered.
        /// </summary>
        public List<string> AppModes => AppModeBinder.GetOptions();

        public string SelectedAppMode
        {
            get => AppModeBinder.Value;
            set
            {
                if (AppModeBinder.Value == value)
                {
                    return;
                }

                AppModeBinder.Value = value;
                OnPropertyChanged(nameof(IsCredentialGroupVisible)); // For demo apps
                OnPropertyChanged(nameof(SelectedAppMode));
                Validate();
            }
        }

        #endregion

        #region OrgId

        public string OrgIdLabel => nameof(Resx.Common_OrganisationID);
        public string OrgIdPlaceholder => nameof(Resx.Common_OrganisationIDPlaceHolderText);

        public string OrgId
        {
            get => Config.DeviceInfo.OrgId;

            set
            {
                if (Config.DeviceInfo.OrgId == value)
                {
                    return;
                }

                // Written directly into the shared device info, so the value is kept in Config and
                // not in this view model.
                Config.DeviceInfo.OrgId = value;
                OnPropertyChanged(nameof(OrgId));
                Validate();
            }
        }
        #endregion

        #region ActivationKey

        public string ActivationKeyLabel => nameof(Resx.Activation_ActivationKey);
        public string ActivationKeyPlaceholder => nameof(Resx.Activation_EnterActivationKey);

        public string ActivationKey
        {
            // The activation key is stored in the device info Password field.
            get => Config.DeviceInfo.Password;

            set
            {
                if (Config.DeviceInfo.Password == value)
                {
                    return;
                }

                Config.DeviceInfo.Password = value;
                OnPropertyChanged(nameof(ActivationKey));
                Validate();
            }
        }
        #endregion

        #region DeviceName

        public string DeviceNameLabel => nameof(Resx.Common_DeviceName);
        public string DeviceNamePlaceholder => nameof(Resx.Common_DeviceNamePlaceHolderText);

        public string DeviceName
        {
            get => Config.DeviceInfo.DeviceName;

            set
            {
                if (Config.DeviceInfo.DeviceName == value)
                {
                    return;
                }

                Config.DeviceInfo.DeviceName = value;
                OnPropertyChanged(nameof(DeviceName));
                Validate();
            }
        }

        #endregion

		/// <summary>
		/// async void, so exceptions from ActivateDevice are not returned to the caller; busy is
		/// set here and cleared in OnDeviceActivationFailed.
		/// </summary>
		protected override async void OnSubmit(object parameter)
        {
            if (Validate())
            {
                SetBusyEx(true, nameof(Resx.Activation_Activating));

                // ActivateDevice is run on a background task so the UI thread can show the busy
                // state while it works.
                await Task.Factory.StartNew(() =>
                {
                    ActivationService.ActivateDevice();
                });

                // The test service return in under a seconds, no delay just looks like something happen. But for a real service you'd
                // expect to wait a second or mor, and the UI would be waiting (either the spinner vide or a progress bar that represents
                // probress). However, as soon as we get the answer back from ActivationService, we push a new page. 
                // Result: Page just flashes and you see the old screen again.
                // If we add a delay, we have a pause there to ready the UI.
                await Task.Delay(100);
            }
        }

        #region Validation

        /// <summary>
        /// Gives validation an empty message when errors are to be hidden, so the checks still run
        /// but show no text.
        /// </summary>
        private string GetError(string error, bool showError)
        {
            if (!showError)
            {
                return string.Empty;
            }

            return error;
        }

        protected bool ValidateEnties(bool showError = true)
        {
            // When ClearErrors returns true for the demo-mode flag, validation passes without
            // checking any field.
            if (ClearErrors(Config.IsDemoMode))
            {
                return true;
            }

            // The && chain stops at the first failing Validate call, so the fields are checked in
            // this order and only the first failing check's message is passed on.
            return Validate(!string.IsNullOrEmpty(OrgId),
                            GetError(nameof(Resx.Activation_EnterOrganizationId), showError)) &&
                   Validate(!string.IsNullOrEmpty(ActivationKey),
                            GetError(nameof(Resx.Activation_EnterActivationKey), showError)) &&
                   Validate(!string.IsNullOrEmpty(DeviceName),
                            GetError(nameof(Resx.Activation_EnterDeviceName), showError)) &&
                   Validate(!string.IsNullOrEmpty(OrgId),
                            GetError(nameof(Resx.Activation_EnterOrganizationId), showError)) &&
                   Validate(DeviceName.Length <= 32, GetError(nameof(Resx.Activation_EnterOrganizationId), showError));
        }

        /// <summary>
        /// Each setter calls this override, which always validates with showError true.
        /// </summary>
        public override bool Validate()
        {
            return ValidateEnties();
        }

        [SubscribesTo(Ralbebex.Mobile.Core.Constants.GlobalEventNames.DeviceActivationFailedEvent, typeof(System.EventHandler<MessageFailEventArgs>))]
        public void OnDeviceActivationFailed(object sender, MessageFailEventArgs e)
        {
            // Skipped when this screen is not on top, so a failure from elsewhere does not show a
            // dialog here.
            if (!IsCurrentPage)
            {
                return;
            }

            // Clearing busy and showing the dialog are UI work, so both run on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                SetBusy(false);
                new ActivationFailedDialog(e).Show();
            });
        }

        [SubscribesTo(Ralbebex.Mobile.Core.Constants.GlobalEventNames.SyncSuccessfulEvent)]
        public void OnSyncSuccessful(object sender, System.EventArgs e)
        {
            if (IsCurrentPage)
            {
                // Tables are reset only when the environment picked differs from the one present
                // at LoadData.
                if (EnvironmentChanged)
                {
                    InspectionService.ResetAllDVSCTables();
                }

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Popping to root first leaves the GPS status page pushed directly above the
                    // root page rather than above the activation screen.
                    await Navigation.PopToRootAsync();

                    if (Config.ApplicationInfo.ApplicationMode == ApplicationMode.Mobile)
                    {
                        await Navigation.PushAsync(Resolver.Resolve<GpsStatusPage>());
                    }
                });
            }
        }
        #endregion Validation
    }
}
