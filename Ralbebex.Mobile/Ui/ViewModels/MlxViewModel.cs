using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.UiControls.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// Base view model of the MLX pages: page title, alerts, the scan and connect buttons, the
    /// time shown on stop pages and the demo-mode menu options.
    /// </summary>
    public class MlxViewModel : XScannableViewModel
    {
        private string title;
        private bool isEmbeddedScanLayoutVisible;

        public IFormatService Formatter { get; } = Resolver.Resolve<IFormatService>();

        public ISettingsService SettingsService => Resolver.Resolve<ISettingsService>();

        public IInspectionService InspectionService => Resolver.Resolve<IInspectionService>();

        public virtual string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Whether the page scans now and shows its scan button; pages that scan only at times
        /// override it (the page's ScanningEnabled binds to it).
        /// </summary>
        public virtual bool ScanIsVisible => true;

        /// <summary>
        /// Whether the page shows the button that connects a Bluetooth scanner.
        /// </summary>
        public bool ConnectIsVisible { get; set; }

        /// <summary>
        /// The page lays out the embedded scanner view above its list.
        /// </summary>
        public bool UseEmbededScanLayout { get; set; }

        public bool IsEmbeddedScanLayoutVisible
        {
            get { return isEmbeddedScanLayoutVisible; }
            set
            {
                isEmbeddedScanLayoutVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set while an SSO auth ticket request runs with the busy indicator showing.
        /// </summary>
        public bool IsAuthTicketRequestInForeground { get; set; }

        #region Page timer

        public virtual bool ShowTimerForPage => false;

        public virtual bool UpdateTimeForPage => true;

        public virtual string CurrentTimeForPage => string.Empty;

        #endregion

        protected T Resolve<T>()
        {
            return Resolver.Resolve<T>();
        }

        public void ForceOnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected void SetPropertyAndNotifyChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null, params string[] otherNames)
        {
            field = value;
            OnPropertyChanged(propertyName);
            foreach (var name in otherNames)
            {
                OnPropertyChanged(name);
            }
        }

        #region Alerts

        /// <summary>
        /// Shows an alert. Message and title are resource keys; messageData fills the message's
        /// placeholders. The bad beep plays unless suppressBeep is set.
        /// </summary>
        public void Alert(string message, string title = null, string okText = null, Action onOk = null, bool onlyDismissable = false, bool suppressBeep = false, object messageData = null)
        {
            var dialog = new AlertDialog
            {
                Message = message,
                MessageData = messageData,
                PlayBadBeep = !suppressBeep
            };
            if (title != null) dialog.Title = title;
            if (okText != null) dialog.OkText = okText;
            if (onOk != null) dialog.OnOk = onOk;
            dialog.Show();
        }

        public void Alert(string message, string title, Action alertCommand)
        {
            Alert(message, title, null, alertCommand);
        }

        #endregion

        /// <summary>
        /// In demo mode, offers each route update file of the demo driver; the one picked is
        /// answered on the next poll.
        /// </summary>
        public void AddDemoModeOptions(PopupListDialog dialog)
        {
            if (!Config.IsDemoMode) return;

            var demoService = Resolver.Resolve<IDemoService>();
            foreach (var fileName in demoService.RouteUpdateFilenames)
            {
                dialog.AddRawOption(fileName, () => demoService.ScheduleForNextPoll = fileName);
            }
        }

        /// <summary>
        /// In demo mode, lets the driver pick the route update file the next poll answers with,
        /// then runs onDone; with no such file onDone runs at once.
        /// </summary>
        public void PerformDemoModeUpdate(Action onDone)
        {
            var demoService = Resolver.Resolve<IDemoService>();
            if (!demoService.RouteUpdateFilenames.Any())
            {
                onDone();
                return;
            }

            var dialog = new PopupListDialog();
            foreach (var fileName in demoService.RouteUpdateFilenames)
            {
                dialog.AddRawOption(fileName, () =>
                {
                    demoService.ScheduleForNextPoll = fileName;
                    onDone();
                });
            }
            dialog.Show();
        }
    }
}
