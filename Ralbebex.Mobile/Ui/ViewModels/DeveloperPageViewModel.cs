/*
 * Builds the developer page as one bindable list of setting switches followed by action buttons.
 * DeveloperList assembles that list fresh from AvailableOptions, which reads current values from
 * SettingsService and ThemeService, and from getDeveloperListButtons. Switch changes go to
 * SwitchChanged and are stored through SettingsService, except the theme switch, which goes to
 * ThemeService. Raising a change for DeveloperList, as SwitchChanged and SetLogLevel do, rebuilds
 * every row so switches and button labels show current state. The buttons run debug actions:
 * writing the resource file, changing SSO state, barcode logging, picking a log level and raising
 * test exceptions behind a confirmation dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Ui.Core.Theme;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// A labelled action row that shares DeveloperList with the setting switches.
    /// </summary>
    public class ButtonOptionModel
    {
        public string Text { get; set; }
        public Command Command { get; set; }
    }

    public class DeveloperPageViewModel : MlxViewModel
    {
        /// <summary>
        /// Resolved once when the view model is created; shared by the theme switch callback and by
        /// SwitchChanged.
        /// </summary>
        IThemeService ThemeService { get; } = Resolver.Resolve<IThemeService>();

        /// <summary>
        /// Built anew on every read, so raising a change for DeveloperList redraws it with current
        /// setting values.
        /// </summary>
        public ObservableCollection<object> DeveloperList
        {
            get
            {
                // Typed as object so switch rows and button rows can sit in one collection,
                // switches first and buttons after.
                var items = new ObservableCollection<object>();

                // AvailableOptions returns new objects on every read, so callbacks are attached to
                // fresh options each time and never pile up on old ones.
                AvailableOptions.ForEach(opt => {
                    if (opt.ValueChangeCallback == null)
                    {
                        // The theme option already carries its own callback and keeps it; every
                        // other switch is saved through SwitchChanged.
                        opt.ValueChangeCallback = () => SwitchChanged(opt.OptionKey, opt.OptionValue);
                    }
                    items.Add(opt);
                });

                getDeveloperListButtons().ForEach(btn => items.Add(btn));

                return items;
            }
        }

        /// <summary>
        /// The theme switch has no OptionKey; its value comes from ThemeService and is true only
        /// when the current theme is Dark.
        /// </summary>
        SettingOptionModel CreateThemeOption()
        {
            var option = new SettingOptionModel {
                OptionName = Localization.GetString("Setting_DarkTheme"),
                OptionValue = ThemeService.GetTheme() == AppTheme.Dark
            };
            // The lambda captures the option and reads OptionValue when it runs, so it sees the
            // value the switch was just set to.
            option.ValueChangeCallback = () => ThemeService.OverrideTheme(option.OptionValue ? AppTheme.Dark : AppTheme.Light);
            return option;
        }

        /// <summary>
        /// A new list on each read, so values reflect the settings at that moment: three
        /// SettingsService switches, then the theme switch.
        /// </summary>
        public List<SettingOptionModel> AvailableOptions
        {
            get
            {
                return new List<SettingOptionModel>
                {
                    new SettingOptionModel
                    {
                        OptionName = Localization.GetString("Settings_DeveloperMode"),
                        OptionKey = SettingsService.DeveloperOptionKey,
                        OptionValue = SettingsService.IsDeveloperOptionsEnabled
                    },
                    new SettingOptionModel
                    {
                        OptionName = Localization.GetString("Setting_BypassActivation"),
                        OptionKey = SettingsService.BypassActivationKey,
                        OptionValue = SettingsService.BypassActivation
                    },
                    new SettingOptionModel
                    {
                        OptionName = Localization.GetString("Setting_FeaturesTracking"),
                        OptionKey = SettingsService.FeaturesTrackingKey,
                        OptionValue = SettingsService.FeaturesTracking
                    },
                    CreateThemeOption()
                };
            }
        }

        /// <summary>
        /// The order of the seven buttons added here is the order they appear on the page.
        /// </summary>
        List<ButtonOptionModel> getDeveloperListButtons()
        {
            var buttons = new List<ButtonOptionModel>();

            buttons.Add(new ButtonOptionModel { Text = Localization.GetString("Dashboard_GenerateResourceFile"), Command = new Command(async () => {
                // Busy state is set and cleared on the main thread, while the file itself is
                // written on a worker thread.
                Device.BeginInvokeOnMainThread(() => { SetBusy(true, Localization.GetString("Dashboard_GeneratingResourceFile")); });
                await Task.Run(() => { Localization.CreateResourceFile(); });
                Device.BeginInvokeOnMainThread(() => { SetBusy(false); });
            }) });

            buttons.Add(new ButtonOptionModel { Text = Localization.GetString("Developer_EnableProductionSSO"), Command = new Command(() => SetSsoPreambleToProduction()) });
            buttons.Add(new ButtonOptionModel { Text = Localization.GetString("Developer_SetSSOToUnauthorized"), Command = new Command(TestSetSsoToUnauthorized) });

            buttons.Add(new ButtonOptionModel { Text = Localization.GetString("Developer_LogScannedBarcodes"), Command = new Command(() => Config.LogBarcodes = true) });

            // The label embeds the level at build time, so it changes only when DeveloperList is
            // rebuilt.
            buttons.Add(new ButtonOptionModel { Text = Localization.Format("Developer_DebugLogging",LogLevelStr), Command = new Command(SetLoggingLevel) });

            buttons.Add(new ButtonOptionModel { Text = Localization.GetString("Developer_TestCrashLogging"), Command = new Command(TestCrashLogging) });
            buttons.Add(new ButtonOptionModel { Text = Localization.GetString("Developer_TestCrashTaskLogging"), Command = new Command(TestCrashLoggingTask) });

            return buttons;
        }

        public void SetSsoPreambleToProduction()
        {
            Config.EnableProductionSSO = true;
            ShowToast("Production SSO is Enabled");
        }

        public void TestSetSsoToUnauthorized()
        {
            Resolver.Resolve<ISsoService>().Unauthorized();
            Logger.Information("Developer mode set SSO to unauthorized");
            ShowToast("SSO is now unauthorized");
        }


        /// <summary>
        /// Safe to call from any thread, because the toast is created and shown on the main thread.
        /// </summary>
        void ShowToast(string msg)
        {
            Device.BeginInvokeOnMainThread(() => { 
                var toast = new Toast();
                toast.Message = msg;
                toast.Show();
            });
        }

        public async void SwitchChanged(string key, bool value)
        {
            // Turning developer mode off needs confirmation; on yes the theme override is dropped
            // and the page is closed.
            if (key == SettingsService.DeveloperOptionKey && !value) {
                var disable = await XWindow.Active.Confirm("Settings_DisableDeveloper", "Settings_DisableDeveloperOptions", "Common_Yes", "Common_No");
                if (disable) {
                    ThemeService.CancelOverride();
                    // Order matters: the override is cancelled and the setting stored before the
                    // page is popped, so nothing runs after navigation away.
                    SettingsService.SetSetting(key, value);
                    await Navigation.PopAsync();
                }
                else {
                    // On no, the list is rebuilt so the switch flips back to the stored value,
                    // which was never changed.
                    OnPropertyChanged("DeveloperList");
                }
            } else {
                // Every other key, including developer mode being switched on, is stored at once
                // without confirmation.
                SettingsService.SetSetting(key, value);
            }
        }

        public void SetLoggingLevel()
        {
            // Set from IsDebugEnabled before the picker opens.
            Logger.LogLevel = Logger.IsDebugEnabled ? LogLevel.Debug : LogLevel.Information;
            var dlg = new PopupListDialog() { Title = "Developer_DebugSelect", Sort = false };
            AddLoggingOption(dlg, LogLevel.All);
            AddLoggingOption(dlg, LogLevel.Information);
            AddLoggingOption(dlg, LogLevel.Debug);
            AddLoggingOption(dlg, LogLevel.Error);
            dlg.Show();
        }

        void AddLoggingOption( PopupListDialog dialog, LogLevel logLevel )
        {
            // The enum name is the row label, and logLevel is captured per call, so each row sets
            // its own level.
            dialog.AddOption(logLevel.ToString(), () => SetLogLevel(logLevel), false);
        }

        void SetLogLevel(LogLevel logLevel)
        {
            Logger.LogLevel = logLevel;
            // Refreshes the list so the logging button shows the new level name.
            OnPropertyChanged("DeveloperList");
            Logger.Warning("Changed log level to " + LogLevelStr);
        }

        string LogLevelStr
        {
            // For example, LogLevel.Debug shows as "DEBUG".
            get { return Logger.LogLevel.ToString().ToUpper(); }
        }

        public void TestCrashLogging()
        {
            var confirm = new OptionDialog();
            confirm.Message = "Developer_CrashLoggingMessage";
            // The exception is thrown only if the user confirms, and it leaves through the
            // dialog's OK handler.
            confirm.OnOk = ThrowTestException;
            confirm.Show();
        }

        protected void ThrowTestException()
        {
            // Not caught here; it propagates out to the caller of the OK handler.
            throw new Exception("THIS IS A TEST EXCEPTION");
        }

        public void TestCrashLoggingTask()
        {
            var confirm = new OptionDialog();
            confirm.Message = "Developer_CrashLoggingTaskMessage";
            confirm.OnOk = ThrowTaskUnobservedException;
            confirm.Show();
        }

        /// <summary>
        /// Ends with a task exception nobody observed; waits up to 10 s for the runtime to report
        /// it.
        /// </summary>
        protected void ThrowTaskUnobservedException()
        {
            // Signalled by the handler below once the runtime reports the unobserved exception.
            ManualResetEvent mre = new ManualResetEvent(false);
            EventHandler<UnobservedTaskExceptionEventArgs> onUnobserved = (s, args) => { mre.Set(); };
            // Subscribed before the task starts so the report cannot be missed, and removed in
            // finally so later unobserved exceptions do not touch this event.
            TaskScheduler.UnobservedTaskException += onUnobserved;
            try {
                // The task is waited on through its wait handle rather than Wait or await, since
                // those would observe the exception and stop it being reported as unobserved.
                var task = Task.Run(() => { throw (new Exception("THIS IS A TEST EXCEPTION (TASK UNOBSERVED)")); });
                ((IAsyncResult)task).AsyncWaitHandle.WaitOne();
                // A task exception is reported as unobserved only once the task is finalized, so a
                // collection is forced here.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Returns after 10000 ms even if no report arrived, so the method always finishes.
                mre.WaitOne(10000);
            } finally {
                TaskScheduler.UnobservedTaskException -= onUnobserved;
            }
        }
    }
}
