using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;

namespace GARVEVEX.Foundation.Ui.Dialogs
{
    /// <summary>
    /// A dialog described by localization keys (Title, Message, button texts) and the actions of
    /// its buttons. Show hands it to the registered IDialogService; ShowAsync completes once one of
    /// its buttons was chosen.
    /// </summary>
    public abstract class DialogBase
    {
        public static bool ToneEnabled { get; set; }
        /// <summary>Plays the bad beep; the platform's dialog registrar sets it to its tone service.</summary>
        public static Action BadBeep { get; set; }

        private string okText;
        private string cancelText;
        private TaskCompletionSource<bool> answered;

        public string Title { get; set; }
        /// <summary>Localization key of the message, formatted with MessageData.</summary>
        public string Message { get; set; }
        /// <summary>Message text shown as it is; wins over Message.</summary>
        public string RawMessage { get; set; }
        /// <summary>A value, or an object[] or list of values, for the placeholders of Message.</summary>
        public object MessageData { get; set; }
        public string OkText { get => okText ?? "Common_OK"; set => okText = value; }
        public string CancelText { get => cancelText ?? "Common_Cancel"; set => cancelText = value; }
        public Action OnOk { get; set; }
        public Action OnCancel { get; set; }
        public bool PlayBadBeep { get; set; }
        /// <summary>The message is left out of the log (it may hold decrypted field data).</summary>
        public bool ObscureLogMessage { get; set; }
        /// <summary>Extra text for the log line of this dialog.</summary>
        public string InfoLog { get; set; }

        protected ILocalizationService Localization => Resolver.Resolve<ILocalizationService>();
        protected ILoggerService Logger => Resolver.Resolve<ILoggerService>();
        protected IDialogService DialogService => Resolver.Resolve<IDialogService>();

        public virtual void Show()
        {
            PreShow();
            if (PlayBadBeep && ToneEnabled)
                BadBeep?.Invoke();
            DialogService.Show(this);
        }

        public void ShowOnUI()
        {
            ThreadUtil.BeginInvokeOnMainThread(Show);
        }

        public Task ShowAsync()
        {
            var task = WaitForAnswer();
            Show();
            return task;
        }

        public Task ShowAsyncOnUI()
        {
            var task = WaitForAnswer();
            ShowOnUI();
            return task;
        }

        protected virtual void PreShow()
        {
        }

        public void InvokeOkAction()
        {
            OnOk?.Invoke();
            Answered();
        }

        public void InvokeCancelAction()
        {
            OnCancel?.Invoke();
            Answered();
        }

        /// <summary>Completes the task of ShowAsync.</summary>
        protected void Answered()
        {
            answered?.TrySetResult(true);
        }

        private Task WaitForAnswer()
        {
            answered = new TaskCompletionSource<bool>();
            return answered.Task;
        }

        /// <summary>
        /// The text to show: RawMessage, else Message localized and formatted with MessageData.
        /// With log set, the text is logged as the prompt the user sees.
        /// </summary>
        public string BuildMessage(bool log)
        {
            var text = RawMessage ?? LocalizeMessage();
            if (log)
            {
                Logger?.Information("Dialog {0}: {1}{2}", Title, ObscureLogMessage ? "****" : text, InfoLog != null ? $" ({InfoLog})" : "");
            }
            return text;
        }

        private string LocalizeMessage()
        {
            if (Message == null)
                return null;
            var localization = Localization;
            if (localization == null)
                return Message;
            if (MessageData == null)
                return localization.GetString(Message);
            if (MessageData is IList<object> list)
                return localization.Format(Message, list.ToArray());
            return localization.Format(Message, MessageData);
        }

        public void FormatMessage(string messageKey, string data)
        {
            Message = messageKey;
            MessageData = data;
        }

        public void LogTitleAsPrompt()
        {
            Logger?.Information("Prompt: {0}", Localization?.GetString(Title) ?? Title);
        }

        /// <summary>
        /// Logs a prompt shown by other means than this dialog, with its resource key.
        /// </summary>
        protected void LogPrompt(string message, string messageRscId)
        {
            Logger?.Information("Prompt: {0} ({1})", ObscureLogMessage ? "****" : message, messageRscId);
        }

        /// <summary>
        /// Logs the button the user picked, with its resource key.
        /// </summary>
        protected void LogSelection(string text, string rscId)
        {
            Logger?.Information("Selected: {0} ({1})", text, rscId);
        }
    }
}
