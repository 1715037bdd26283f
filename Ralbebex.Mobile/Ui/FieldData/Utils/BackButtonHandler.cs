/*
 * Handles a back request on field data pages by choosing one of three routes: pop at once, go back
 * without asking, or first ask the user with a yes/no dialog. The navigation, logger and
 * configuration services are resolved once in the constructor. SkipDialog and IsFirstForm both
 * read the navigation stack to pick the route. GoToPreviousPage is the shared exit: it runs
 * CanceledCleanup first. When the page below is not a custom data page, it then runs
 * OnBackCallback and clears the selected stop's StatusUpdateInProgress flag, and it always pops
 * last.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.Views;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Utils
{
    public class BackButtonHandler
    {
        /// <summary>
        /// Runs on a thread-pool task before the pop. In the dialog path it is called directly only
        /// when IsFirstForm is false, because GoToPreviousPage calls it when IsFirstForm is true,
        /// so a confirmed close runs it exactly once.
        /// </summary>
        public Action OnBackCallback { get; set; }

        /// <summary>
        /// Runs synchronously at the start of GoToPreviousPage, before any callback or pop. The
        /// read-only path never calls it.
        /// </summary>
        public Action CanceledCleanup { get; set; }

        private INavigation Navigation { get; set; }

        private ILoggerService Logger { get; set; }

        private IConfiguration Config { get; set; }

        public BackButtonHandler()
        {
            Navigation = Resolver.Resolve<INavigation>();
            Logger = Resolver.Resolve<ILoggerService>();
            Config = Resolver.Resolve<IConfiguration>();
        }

        /// <summary>
        /// Always returns true, so the press counts as handled and the page leaves only through the
        /// PopAsync calls scheduled below. The method returns before any of that work has run.
        /// </summary>
        public bool OnBackButtonPressed()
        {
            // Read-only pages, and summary forms marked as not the first, pop with no prompt and
            // no cleanup. A null IsFirstSummaryForm does not take this branch.
            if (ReadOnly || (IsFirstSummaryForm.HasValue && !IsFirstSummaryForm.Value))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (OnBackCallback != null)
                    {
                        // The callback is awaited on a background task, so the pop happens only
                        // after it finishes.
                        await Task.Run(() => OnBackCallback());
                    }
                    await Navigation.PopAsync();
                });
            }
            else
            {
                if (SkipDialog)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await GoToPreviousPage();
                    });
                }
                else
                {
                    // OnOk runs only when the user confirms. No handler is set for the other
                    // answer, so the page stays.
                    var dialog = new YesNoDialog
                    {
                    Title = "FD_FormClose",
                    Message = "FD_CloseMessage",
                        OnOk = async () =>
                        {
                            if (OnBackCallback != null && !IsFirstForm)
                            {
                                await Task.Run(OnBackCallback);
                            }
                            await GoToPreviousPage();
                        }
                    };
                    dialog.Show();
                }
            }
            return true;
        }

        #region Properties

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Null means the page is not a summary form, which leaves the choice to the ReadOnly and
        /// dialog logic.
        /// </summary>
        public bool? IsFirstSummaryForm { get; set; } = null;

        #endregion

        #region Private methods

        /// <summary>
        /// Determines whether the close confirmation dialog can be skipped for the current page.
        /// </summary>
        /// <returns><c>true</c> if the dialog can be skipped; otherwise, <c>false</c>.</returns>
        protected bool SkipDialog
        {
            get
            {
                // The last stack entry is the page on screen. An empty stack makes this indexer
                // throw.
                var page = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
                // In this mode a FieldDataFormView always asks first, and any other page skips the
                // prompt only when it is not the first form. Otherwise only FieldDataFormView
                // pages ask.
                if (Config.Is2020Mode)
                {
                    if (page != null && page is FieldDataFormView)
                    {
                        return false;
                    }
                    return !IsFirstForm;
                }
                return page == null || !(page is FieldDataFormView);
            }
        }

        protected async Task GoToPreviousPage()
        {
            if (CanceledCleanup != null)
            {
                CanceledCleanup.Invoke();
            }
            if (IsFirstForm)
            {
                Logger.Information("FD - User canceled FD forms");
                if (OnBackCallback != null)
                {
                    // ContinueWith clears the flag after the callback whether or not it faulted,
                    // and the pop awaits that continuation.
                    await Task.Run(OnBackCallback).ContinueWith(t => ClearStopStatusUpdateInProgressFlag());
                }
                else
                {
                    ClearStopStatusUpdateInProgressFlag();
                }
            }
            await Navigation.PopAsync();
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Determines whether [is first form] [the specified navigation].
        /// </summary>
        /// <returns><c>true</c> if [is first form] [the specified navigation]; otherwise, <c>false</c>.</returns>
        public bool IsFirstForm
        {
            get
            {
                // Any exception from reading the stack gives false.
                try
                {
                    // Peek the second last page because the last one is current showing page. Need to use the complex FD page.
                    var index = Navigation.NavigationStack.Count - 2;
                    // Example: with the stack [StopPage, Form], index 0 is StopPage; if that page
                    // is not an ICustomDataPage, the form is the first one. With fewer than two
                    // pages the result is false.
                    if (index >= 0)
                        return !FdNavUtil.IsCustomDataPage(Navigation.NavigationStack[index]);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Clears the stop status update in progress flag if we
        /// are canceling FD forms that were invoked as 
        /// result of tapping on detail tab and then
        /// selecting appropriate checklist.
        /// </summary>
        protected void ClearStopStatusUpdateInProgressFlag()
        {
            var route = Resolver.Resolve<IRoute>();
            // With no route or no selected stop there is nothing to reset.
            var currentStop = route?.SelectedStop;
            if (currentStop != null)
            {
                currentStop.StatusUpdateInProgress = false;
            }
        }

        #endregion
    }
}
