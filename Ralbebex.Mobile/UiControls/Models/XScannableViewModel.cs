/*
 * Base view model for pages. It tracks whether its page is current and owns a cancellation source
 * for timers. It presents a shared progress indicator as a busy state and keeps info messages
 * keyed by property, together with the message to show. Busy changes raise notifications only when
 * the indicator reports a change. Every info update ends by refreshing all the info-related
 * bindings and raising HasInfoChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Interfaces;

namespace Ralbebex.Mobile.UiControls.Models
{
    public class XScannableViewModel : XViewModel, ICurrentPageTracker
    {
        private IProgressIndicator ProgressIndicator { get; } = Resolver.Resolve<IProgressIndicator>();

        protected CancellationTokenSource TimerTokenSource { get; set; }


        public virtual bool IsCurrentPage { get; set; }


        public virtual void StartTimers()
        {
            // Each call replaces the source, and StopTimers cancels only the most recent one.
            TimerTokenSource = new CancellationTokenSource();
        }

        public virtual void StopTimers()
        {
            TimerTokenSource?.Cancel();
        }

        #region Busy indicator

        public bool IsBusy => ProgressIndicator.IsShowing;
        public event EventHandler IsBusyChanged;

        protected virtual void OnIsBusyChanged()
        {
            IsBusyChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ResetBusy()
        {
            if (IsBusy)
            {
                // Gets the default loading title, because SetBusy replaces the null title.
                SetBusy(false, null);
            }
        }


        public virtual void SetBusy(bool isBusy, string busyTitle = null, bool cancelable = false, Action cancelAction = null)
        {
            if (string.IsNullOrEmpty(busyTitle))
            {
                busyTitle = Localization.GetString("Common_Loading");
            }

            if (ProgressIndicator.SetBusy(isBusy, busyTitle, cancelable, cancelAction))
            {
                OnPropertyChanged(nameof(IsBusy));
                OnIsBusyChanged();
            }
        }

        public void SetBusyEx(bool isBusy, string busyTitleRscId = null, bool cancelable = false, Action cancelAction = null)
        {
            // The resource id is localized here. If that gives null or empty, SetBusy uses the
            // Common_Loading text instead.
            SetBusy(isBusy, Localization.GetString(busyTitleRscId), cancelable, cancelAction);
        }

        #endregion

        public event EventHandler HasInfoChanged;

        public Dictionary<string, string> Infos
        {
            get { return info; }
            // Replacing the dictionary raises only the Infos notification. It does not update
            // HasInfo or InfoHeightRequest, and it does not raise HasInfoChanged.
            set
            {
                info = value;
                OnPropertyChanged(nameof(Infos));
            }
        }

        public bool IsInfoVisible
        {
            get { return !HasInfo; }
        }

        public bool HasInfo => Infos.Count == 0;

        public int InfoHeightRequest => Infos.Count > 0 ? 30 : 0;

        protected virtual void NotifyUpdate()
        {
            OnPropertyChanged(nameof(HasInfo));
            OnPropertyChanged(nameof(Infos));
            OnPropertyChanged(nameof(InfoHeightRequest));
            OnPropertyChanged(nameof(IsInfoVisible));
            HasInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        private Dictionary<string, string> info = new Dictionary<string, string>();

        public void UpdateInfo(bool hasInfo, string propertyName, string infoMessage = "")
        {
            if (hasInfo)
            {
                // Each key holds one message, so reporting the same property again overwrites its
                // message.
                Infos[propertyName] = infoMessage;
                InfoMessage = infoMessage;
            }
            else if (Infos.ContainsKey(propertyName))
            {
                Infos.Remove(propertyName);
                InfoMessage = "";
            }

            if (Infos.Count > 0)
            {
                // The shown message is then replaced by whichever entry enumerates first, and
                // Dictionary does not guarantee insertion order. Example: with "A" holding "x",
                // adding "B" with "y" sets "y" and may then set "x".
                InfoMessage = Infos.FirstOrDefault().Value;
            }

            NotifyUpdate();
        }


        private string infoMessage;
        public string InfoMessage
        {
            get { return infoMessage; }
            set
            {
                infoMessage = value;
                OnPropertyChanged(nameof(InfoMessage));
            }
        }
        public void SetInfoMessage(string infoMsg)
        {
            // The empty-string key is one general slot, so ClearInfoMessage removes only that
            // entry and leaves per-property entries in place.
            UpdateInfo(true, "", infoMsg);
        }

        public void ClearInfoMessage()
        {
            UpdateInfo(false, "", "");
        }
    }
}
