using Acr.UserDialogs;
using System;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Utils;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamBusyIndicator : IBusyIndicator, IProgressIndicator
    {
        private IProgressDialog progressDialog;
        private IUserDialogs UserDialogs => Resolver.Resolve<IUserDialogs>();

        public bool IsBusy => progressDialog?.IsShowing ?? false;
        public bool IsShowing => progressDialog?.IsShowing ?? false;

        public string CurrentTitle => progressDialog?.Title;

        // Do the busy-work on the main thread and return its Result to the caller thread
        // so that BusinessLogic can WAIT for value to return
        public bool SetBusy(bool isBusy, string busyTitle = null, bool cancelable = false, Action onCancel = null)
        {
            // Completed on the main thread: at once when SetBusy is itself called there, since
            // ThreadUtil then runs the action inline, so blocking on Result below does not deadlock.
            var setBusyTCS = new TaskCompletionSource<bool>();

            ThreadUtil.BeginInvokeOnMainThread(() =>
            {
                // Only a change in state shows or hides the overlay; the same state only allows
                // the title update further down.
                bool result = (this.IsBusy != isBusy);

                if (result)
                {
                    try
                    {
                        if (isBusy)
                        {
                            // Any toast still showing is closed so it does not sit above the
                            // overlay.
                            XamToast.DismissLastToast();
                            busyTitle = GetString(busyTitle);
                            // The old overlay is hidden before a new one is assigned, so it is not
                            // left on screen unreachable.
                            progressDialog?.Hide();

                            // provide an empty Action for when cancelable = true but an onCancel function isn't provided.
                            if (cancelable || (onCancel != null))
                            {
                                onCancel = onCancel ?? (() => { });
                                progressDialog = UserDialogs.Loading(busyTitle, onCancel, GetString("Common_CancelTap"), true, null);
                            }
                            else
                            {
                                progressDialog = UserDialogs.Loading(busyTitle, null, null, true, null);
                            }
                        }
                        else
                        {
                            progressDialog?.Hide();
                            progressDialog = null;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure is only logged and the result stays true, so the caller cannot
                        // tell that the overlay failed.
                        Resolver.Resolve<ILoggerService>()?.Warning($"Progress dialog error: {e.Message}");
                    }
                }
                else if ((this.IsBusy && isBusy) && (busyTitle != null && this.CurrentTitle != null) &&
                 !(busyTitle.Equals(this.CurrentTitle)) && progressDialog != null)
                {
                    progressDialog.Title = busyTitle;
                    result = true;
                }

                setBusyTCS.TrySetResult(result);
            }); // END: ThreadUtil.BeginInvokeOnMainThread()

            return setBusyTCS.Task.Result;
        }

        private string GetString(string str)
        {
            // The key itself is used when no service is present or nothing is found.
            return Resolver.Resolve<ILocalizationService>()?.GetString(str) ?? str;
        }
    }
}
