using System;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;

namespace GARVEVEX.Foundation.Ui.Dialogs
{
    /// <summary>A message with one button (OkText, OnOk).</summary>
    public class AlertDialog : DialogBase
    {
        /// <summary>The message holds a markdown link that the alert shows as a link.</summary>
        public bool AlertWithLink { get; set; }

        public AlertDialog()
        {
        }

        public AlertDialog(bool alertWithLink)
        {
            AlertWithLink = alertWithLink;
        }

        /// <summary>Shows this alert with the title and message given.</summary>
        public void Alert(string title, string message)
        {
            Title = title;
            Message = message;
            Show();
        }
    }

    public class WarningDialog : AlertDialog
    {
        public WarningDialog()
        {
            Title = "Common_Warning";
        }
    }

    public class ErrorDialog : AlertDialog
    {
        public ErrorDialog()
        {
            Title = "Common_Error";
        }
    }

    /// <summary>
    /// Up to three buttons: Button1 (defaults to OkText and OnOk), Button2 (shown when it has a
    /// text) and Cancel.
    /// </summary>
    public class OptionDialog : DialogBase
    {
        private string button1Text;
        private Action onButton1;

        public string Button1Text { get => button1Text ?? OkText; set => button1Text = value; }
        public string Button2Text { get; set; }
        public Action OnButton1 { get => onButton1 ?? OnOk; set => onButton1 = value; }
        public Action OnButton2 { get; set; }

        public void InvokeConfirm1Action()
        {
            OnButton1?.Invoke();
            Answered();
        }

        public void InvokeConfirm2Action()
        {
            OnButton2?.Invoke();
            Answered();
        }
    }

    /// <summary>OK and Cancel; OnConfirm gets true for OK and false for Cancel.</summary>
    public class ConfirmationDialog : OptionDialog
    {
        public Action<bool> OnConfirm
        {
            set
            {
                OnOk = () => value?.Invoke(true);
                OnCancel = () => value?.Invoke(false);
            }
        }
    }

    /// <summary>Yes (OnYes, the same as OnOk) and No (OnNo, the same as OnCancel).</summary>
    public class YesNoDialog : ConfirmationDialog
    {
        public YesNoDialog()
        {
            OkText = "Common_Yes";
            CancelText = "Common_No";
        }

        public Action OnYes { get => OnOk; set => OnOk = value; }
        public Action OnNo { get => OnCancel; set => OnCancel = value; }
    }

    /// <summary>Yes (OnYes, the same as OnOk), No (OnNo, the second button) and Cancel.</summary>
    public class YesNoCancelDialog : OptionDialog
    {
        public YesNoCancelDialog()
        {
            OkText = "Common_Yes";
            Button2Text = "Common_No";
        }

        public string YesText { get => OkText; set => OkText = value; }
        public string NoText { get => Button2Text; set => Button2Text = value; }
        public Action OnYes { get => OnOk; set => OnOk = value; }
        public Action OnNo { get => OnButton2; set => OnButton2 = value; }
    }

    /// <summary>A short message that goes away by itself; OnOk is its action.</summary>
    public class Toast : DialogBase
    {
        public int DurationInSecs { get; set; } = 3;

        public Toast()
        {
        }

        public Toast(string message)
        {
            Message = message;
        }

        /// <summary>Closes the toast that is showing.</summary>
        public static void Clear()
        {
            Resolver.Resolve<IDialogService>()?.HideToast();
        }
    }
}
