// Stand-in for Acr.UserDialogs: toasts, loading overlays, confirms and prompts as open dialogs that the host program lists and answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        IDisposable Toast(ToastConfig config);
        Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null);
        Task<PromptResult> PromptAsync(PromptConfig config, CancellationToken? cancelToken = null);
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        bool IsShowing { get; }
        void Show();
        void Hide();
    }

    public enum MaskType { None, Clear, Black, Gradient }

    public enum InputType { Default, Name, Email, Number, DecimalNumber, Password, NumericPassword, Phone, Url }

    public class ToastAction
    {
        public string Text { get; set; }
        public Action Action { get; set; }
    }

    public class ToastConfig
    {
        public string Message { get; set; }
        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(3);
        public ToastAction Action { get; set; }

        public ToastConfig(string message)
        {
            Message = message;
        }
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
    }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Text { get; set; }
        public string Placeholder { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public InputType InputType { get; set; }
    }

    public class PromptResult
    {
        public bool Ok { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Runs its action once, on the first Dispose.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        Action action;

        public DisposableAction(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref action, null)?.Invoke();
        }
    }

    /// <summary>
    /// One dialog on screen: what the user sees (kind, title, message, buttons, text field) and
    /// the way to answer it. Answer closes it and runs the caller's callback for that button.
    /// </summary>
    public class OpenDialog
    {
        readonly Action<string, string> onAnswer;

        public OpenDialog(string kind, string title, string message, IEnumerable<string> buttons, Action<string, string> onAnswer, string text = null)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Buttons = buttons.Where(b => b != null).ToList();
            Text = text;
            this.onAnswer = onAnswer;
        }

        /// <summary>Toast, Loading, Confirm or Prompt.</summary>
        public string Kind { get; }
        public string Title { get; set; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }
        /// <summary>The prompt's text field (null for dialogs without one).</summary>
        public string Text { get; set; }
        public bool IsOpen { get; internal set; } = true;
        internal UserDialogsImpl Owner { get; set; }

        /// <summary>
        /// Presses the button with this text (ignoring case); the prompt's field takes text
        /// when it is given. Returns false when no such button is open.
        /// </summary>
        public bool Answer(string button, string text = null)
        {
            var pressed = Buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
            if (!IsOpen || pressed == null)
                return false;
            Close();
            onAnswer?.Invoke(pressed, text ?? Text);
            return true;
        }

        public void Close()
        {
            IsOpen = false;
            Owner?.Remove(this);
        }
    }

    /// <summary>
    /// Keeps the dialogs that are open, newest last, and tells the host of each one shown
    /// (Shown event, or override Present).
    /// </summary>
    public class UserDialogsImpl : IUserDialogs
    {
        readonly List<OpenDialog> open = new List<OpenDialog>();

        /// <summary>Raised for each dialog when it opens.</summary>
        public event Action<OpenDialog> Shown;

        public IReadOnlyList<OpenDialog> Open
        {
            get { lock (open) return open.ToList(); }
        }

        protected virtual void Present(OpenDialog dialog)
        {
            Shown?.Invoke(dialog);
        }

        protected OpenDialog Add(OpenDialog dialog)
        {
            dialog.Owner = this;
            lock (open) open.Add(dialog);
            Present(dialog);
            return dialog;
        }

        internal void Remove(OpenDialog dialog)
        {
            lock (open) open.Remove(dialog);
        }

        public virtual IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            var progress = new ProgressDialog(this, title, onCancel, cancelText ?? "Cancel");
            if (show)
                progress.Show();
            return progress;
        }

        public virtual IDisposable Toast(ToastConfig config)
        {
            var buttons = config.Action?.Action != null ? new[] { config.Action.Text ?? "Ok" } : new string[0];
            var dialog = Add(new OpenDialog("Toast", null, config.Message, buttons, (b, t) => config.Action.Action()));
            Task.Delay(config.Duration).ContinueWith(t => dialog.Close());
            return new DisposableAction(dialog.Close);
        }

        public virtual Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            var result = new TaskCompletionSource<bool>();
            Add(new OpenDialog("Confirm", config.Title, config.Message, new[] { config.OkText, config.CancelText },
                (button, text) => result.TrySetResult(button == config.OkText)));
            return result.Task;
        }

        public virtual Task<PromptResult> PromptAsync(PromptConfig config, CancellationToken? cancelToken = null)
        {
            var result = new TaskCompletionSource<PromptResult>();
            Add(new OpenDialog("Prompt", config.Title, config.Message, new[] { config.OkText, config.CancelText },
                (button, text) => result.TrySetResult(new PromptResult { Ok = button == config.OkText, Text = text }), config.Text ?? ""));
            return result.Task;
        }

        class ProgressDialog : IProgressDialog
        {
            readonly UserDialogsImpl owner;
            readonly Action onCancel;
            readonly string cancelText;
            OpenDialog dialog;
            string title;

            public ProgressDialog(UserDialogsImpl owner, string title, Action onCancel, string cancelText)
            {
                this.owner = owner;
                this.title = title;
                this.onCancel = onCancel;
                this.cancelText = cancelText;
            }

            public string Title
            {
                get => title;
                set { title = value; if (dialog != null) dialog.Title = value; }
            }

            public bool IsShowing => dialog?.IsOpen ?? false;

            public void Show()
            {
                if (IsShowing)
                    return;
                var buttons = onCancel != null ? new[] { cancelText } : new string[0];
                dialog = owner.Add(new OpenDialog("Loading", title, null, buttons, (b, t) => onCancel()));
            }

            public void Hide() => dialog?.Close();

            public void Dispose() => Hide();
        }
    }

    public static class UserDialogs
    {
        /// <summary>The dialogs of the app; the host may replace it or subscribe to its Shown event.</summary>
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();
    }
}
