/*
 * Shows a Toast through Acr.UserDialogs with its message, duration and tap action. It keeps a
 * static handle to the latest toast so that it can be dismissed later.
 */
using System;
using Acr.UserDialogs;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamToast
    {
        protected Toast Toast { get; set; }

        /// <summary>
        /// Static, so only the most recently shown toast is tracked across all instances, and each
        /// Show overwrites it.
        /// </summary>
        private static DisposableAction dismissLastToast;

        public static void DismissLastToast()
        {
            // Clearing the handle after disposal makes repeat calls no-ops.
            dismissLastToast?.Dispose();
            dismissLastToast = null;
        }

        public XamToast(Toast toast)
        {
            Toast = toast;
        }

        public void Show()
        {
            var config = new ToastConfig(Toast.BuildMessage(true))
            {
                Duration = TimeSpan.FromSeconds(Toast.DurationInSecs),
                Action = new ToastAction
                {
                    Action = Toast.OnOk,
                }
            };
            dismissLastToast = (DisposableAction)UserDialogs.Instance.Toast(config);
        }
    }
}
