/*
 * Shows a receipt for a stop and then archives or prints it. The flow starts when the page
 * appears: ChooseReceipt picks the only format or asks the user from a list that ends with a skip
 * entry. Vue receipts render at once. Other receipts first ask the routing service for fresh data
 * and render when the ReceiptDataReady event arrives. ShowReceipt takes the chosen format, and
 * RenderReceipt loads the generated HTML into a WebViewLayout and waits for the page to post back
 * its final HTML. SaveAndOrPrintReceipt writes, prints and archives that HTML. The performAfter
 * callback runs at the end of the skip path and after every ShowReceipt render, even a failed one.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Logging;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    public class ReceiptWebView : MlxViewBase
    {
        /// <summary>
        /// Continuation supplied by the creator. It is awaited after skipping or after any render
        /// attempt, and is not called when the page is popped for lack of a choice.
        /// </summary>
        private Func<Task> performAfter;
        /// <summary>
        /// Set in OnAppearing and taken, and cleared, by ShowReceipt.
        /// </summary>
        private SyncResponseReceiptFormat currReceiptFormat;
        /// <summary>
        /// Sentinel added as the last entry of the selection list. OnAppearing compares the choice
        /// with this very instance to detect a skip.
        /// </summary>
        private SyncResponseReceiptFormat skipReceipts =
          new SyncResponseReceiptFormat() { Name = "Receipt_SkipReceipt" };

        /// <summary>
        /// Resolved from the container on each access rather than cached.
        /// </summary>
        private IPrintService PrintService
        {
            get { return Resolver.Resolve<IPrintService>(); }
        }
        /// <summary>
        /// Only assigned on the Vue branch of CreateReceiptView. It controls back navigation and
        /// whether SaveAndOrPrintReceipt archives.
        /// </summary>
        private bool DuringStop { get; set; }
        private static IFormatReceiptService FormatReceiptService
        {
            get { return Resolver.Resolve<IFormatReceiptService>(); }
        }
        /// <summary>
        /// Builds the Vue subclass when the format service reports Vue receipts, and this base
        /// class otherwise. Both the view model and the page go through Container.BuildUp so their
        /// dependencies are injected. backAllowed and duringStop only reach the Vue page.
        /// </summary>
        public static ReceiptWebView CreateReceiptView(
          IUnityContainer Container, Stop stop, ReceiptFormatType type, Func<Task> callback,
          bool backAllowed = false, bool duringStop = false)
        {
            ReceiptWebView page;

            if (FormatReceiptService.HasVueReceipts)
            {
                var viewModel = Container.BuildUp(new VueReceiptViewModel() { SelectedStop = stop });
                page = Container.BuildUp(new VueReceiptWebView(viewModel, callback, backAllowed));
                page.DuringStop = duringStop;
            }
            else
            {
                var viewModel = Container.BuildUp(new ReceiptWebViewModel() { SelectedStop = stop });
                page = Container.BuildUp(new ReceiptWebView(viewModel, callback));
            }


            return page;
        }

        /// <summary>
        /// Cast of the base view model; it assumes the page was built with a ReceiptWebViewModel.
        /// </summary>
        public ReceiptWebViewModel ViewModel => (ReceiptWebViewModel)XViewModel;


        public ReceiptWebView(ReceiptWebViewModel viewModel, Func<Task> callback)
                  : base(viewModel)
        {
            performAfter = callback;
            this.Title = this.Localization.GetString("Common_Receipt");
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            this.currReceiptFormat = await ChooseReceipt();
            // Null means no formats exist or the popup returned nothing; the busy state is cleared
            // and the page is popped.
            if (this.currReceiptFormat == null)
            {
                ViewModel.SetBusyEx(false);
                await this.Navigation.PopAsync();
            }
            else if (this.currReceiptFormat != skipReceipts)
            {
                // Only the legacy path waits for ReceiptDataReady before rendering, so the busy
                // message stays up until that event reaches OnReceiptDataUpdateComplete.
                if (FormatReceiptService.HasVueReceipts)
                {
                    ShowReceipt();
                }
                else
                {
                    ViewModel.SetBusyEx(true, ResourceStrings.Receipt_UpdatingData);
                    SendReceiptDataReadyRequest();
                }
            }
            else
            {
                await InvokePerformAfter();
            }
        }

        protected void SendReceiptDataReadyRequest()
        {
            Logger.Debug("SendReceiptDataReadyRequest");
            Resolver.Resolve<Routing.Interfaces.IRoutingService>().SendReceiptDataReadyRequest();  
        }

        /// <summary>
        /// Subscribed by name through the event broker; each ReceiptDataReady event attempts a
        /// render.
        /// </summary>
        [SimpleEventBroker.SubscribesToAttribute("ReceiptDataReady")]
        public void OnReceiptDataUpdateComplete(object sender, EventArgs e)
        {
            ShowReceipt();
        }

        /// <summary>
        /// Clears currReceiptFormat before rendering, so a repeated ReceiptDataReady event is
        /// ignored through the null check here.
        /// </summary>
        protected void ShowReceipt()
        {
            // The exchange reads and nulls the field in one atomic step, so two events arriving
            // together cannot both obtain the format.
            var format = System.Threading.Interlocked.Exchange(ref currReceiptFormat, null);
            if (format == null)
            {
                Logger.Warning("ShowReceipt currReceiptFormat is null");
                return;
            }
            Logger.Debug("ShowReceipt");
            // Rendering replaces Content, so it runs on the main thread. This method returns
            // before rendering completes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var receiptHtml = await RenderReceipt(format);
                // Null when RenderReceipt hit a timeout. Nothing is saved in that case, but
                // performAfter still runs.
                if (receiptHtml != null)
                {
                    receiptHtml = RemoveBlankLines(receiptHtml);
                    if (format.IsVueStyle)
                    {
                        // Add in the meta tag on the receipt so it shows turkiish character properly when we archive it.
                        receiptHtml = Utf8MetaTag + receiptHtml;
                    }
                    Logger.Debug("SaveAndOrPrintReceipt");
                    await SaveAndOrPrintReceipt(receiptHtml, format);
                }
                await InvokePerformAfter();
            });           
        }

        protected async Task InvokePerformAfter()
        {
            Logger.Debug("InvokePerformAfter");
            if (this.performAfter != null)
            {
              await performAfter();
            }
        }

        /// <summary>
        /// Clears busy, waits for the alert to be dismissed and yields null, which RenderReceipt
        /// returns as its failure value.
        /// </summary>
        protected async Task<string> AlertReturnNull(string title)
        {
            ViewModel.SetBusy(false);
            var dlg = new AlertDialog();
            dlg.Message = title;
            await dlg.ShowAsync();
            return null;
        }

        protected async Task<SyncResponseReceiptFormat> ChooseReceipt()
        {
            // An empty list returns null, so OnAppearing pops the page.
            if (!ViewModel.ReceiptsForCurrentStop.Any())
            {
                this.Logger.Warning("No receipt formats were defined. Skipping receipt print");
              return null;
            }

            // When Only() yields no single choice, the user picks from the popup.
            var choice = ViewModel.ReceiptsForCurrentStop.Only();
            if (choice == null)
            {
                choice = await UserSelection();
            }
            return choice;
    }

    /// <summary>
    /// Default formats are marked with a leading asterisk, e.g. a default named "Std" is listed as
    /// "*Std".
    /// </summary>
    string ReceiptDisplayName(SyncResponseReceiptFormat format)
    {
      if (format.Default)
      {
        return "*" + format.Name;
      }
      else
      {
        return format.Name;
      }
    }

        /// <summary>
        /// Default formats come first, sorted by name, then the rest sorted by name, then the skip
        /// entry. Sort is false so the dialog keeps this order. For example, defaults {B} and
        /// others {C, A} give *B, A, C, skip.
        /// </summary>
        async Task<SyncResponseReceiptFormat> UserSelection()
        {
            var defaults = from s in ViewModel.ReceiptsForCurrentStop where s.Default
                           orderby s.Name select s;
            var notDefault = from s in ViewModel.ReceiptsForCurrentStop where !s.Default
                         orderby s.Name select s;
            var all = defaults.Concat(notDefault).ConcatOne(skipReceipts);

            var choice = await new TypedPopupListDialog<SyncResponseReceiptFormat>(ReceiptDisplayName, all)
            {
                Title = ResourceStrings.Receipt_SelectReceiptFormat,
                Sort = false,
            }.ShowAndReturn();

      return choice;
    }

    /// <summary>
    /// Generation starts before the page is built so the two overlap. The 30-second limit applies
    /// separately to generation and to page load, and the final wait for the user has no limit. The
    /// result is the HTML the page posts back through dataCallback, not the generated HTML.
    /// </summary>
    protected async Task<string> RenderReceipt(SyncResponseReceiptFormat chosenFormat)
    {
      var generateTask = ViewModel.GenerateReceipt(chosenFormat);
      ViewModel.SetBusyEx(true, ResourceStrings.Receipt_Loading);

      this.Logger.Information("Receipt -- printing using format " +
              chosenFormat.Name);

      int timeout = 30 * 1000;  // 30 seconds
      WebViewLayout page = BuildPage(chosenFormat);
      this.Content = page;

      string receiptHTML;
      try
      {
        // On timeout the user is alerted and null is returned; the page already shown stays as
        // Content.
        receiptHTML = await generateTask.AwaitFor(timeout);
      }
      catch (TimeoutException)
      {
        this.Logger.Error("Receipt -- data not available for stop " +
              ViewModel.SelectedStop.StopId);
        return await AlertReturnNull(ResourceStrings.Receipt_DataNotGenerated);
      }

      try
      {
        page.SetHTMLContent(receiptHTML);
        await page.LoadingTask.AwaitFor(timeout);

        ViewModel.SetBusy(false);
      }
      catch (TimeoutException)
      {
        this.Logger.Error("Receipt -- page took to long to load " +
              ViewModel.SelectedStop.StopId);
        return await AlertReturnNull(ResourceStrings.Receipt_HtmlNotLoaded);
      }
      // Completes when the page's script calls dataCallback.
      var result = await page.UserFinishedTask;
      return result;
    }

        /// <summary>
        /// The send only starts if the user confirms, so answering No leaves didPrint null and
        /// returns false.
        /// </summary>
        protected async Task<bool> PrintReceipt(
            string receiptFile, string message = ResourceStrings.Receipt_PrintReceiptPrompt)
        {
            Task<bool> didPrint = null;
            var dlg = new YesNoDialog
            {
                Title = ResourceStrings.Receipt_PrintConfirmation,
                Message = message,
                OnOk = () => { didPrint = SendReceiptToMobi(receiptFile); }
            };

            await dlg.ShowAsync();

            return didPrint != null && await didPrint;
        }

        /// <summary>
        /// The print request goes to the main thread without being awaited, and then the user is
        /// asked whether it printed. Answering No repeats the whole send and asks again; answering
        /// Yes ends with true.
        /// </summary>
        protected async Task<bool> SendReceiptToMobi(string path)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                PrintService.PrintByMobiPrint(path);
            });
            Task<bool> result = null;

            var dialog = new YesNoDialog
            {
                Title = ResourceStrings.Receipt_PrintConfirmation,
                Message = ResourceStrings.Receipt_PrintedReceiptConfirmation,
                OnCancel = () => { result = SendReceiptToMobi(path); },
                OnOk = () => { result = Task.FromResult(true); },
            };

            await dialog.ShowAsync();
            await result;
            return result.Result;
        }

        /// <summary>
        /// Registers "dataCallback" so script in the loaded page can hand back its final HTML,
        /// which resolves UserFinishedTask.
        /// </summary>
        protected virtual WebViewLayout BuildPage(SyncResponseReceiptFormat format)
        {
            WebViewLayout layout = new WebViewLayout(this);

            layout.SetCallback(
              "dataCallback",
              (s) => { layout.UserFinished(s); }
            );
            return layout;
        }


        /// <summary>
        /// The two-second delay keeps the toast visible before the flow continues.
        /// </summary>
        async Task ToastAndWait(string message)
        {
            new Toast(message).Show();
            await Task.Delay(TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Writing the final receipt starts at once, but its file name is awaited only when
        /// printing. printed records a confirmed print. archive is set when printing was wanted but
        /// the printer was unavailable.
        /// </summary>
        protected async Task SaveAndOrPrintReceipt(
          string generatedHTML, SyncResponseReceiptFormat chosenFormat)
        {
            var archiveTask = this.ViewModel.WriteFinalReceipt(generatedHTML);
            bool printed = false;
            bool archive = false;

            if (this.ViewModel.WantToPrint)
            {
                var printerStatus =
                    PrintService.GetStatus();

                if (printerStatus == PrintServiceStatus.Available)
                {
                    ViewModel.SetBusy(true);
                    var fileName = await archiveTask;
                    ViewModel.SetBusy(false);
                    if (fileName == null)
                    {
                        await ToastAndWait(ResourceStrings.Receipt_CouldNotWriteHTMLFile);
                    }
                    else
                    {
                        // Customer stops use the default prompt; other stops pass the end-of-day
                        // prompt key as the message.
                        printed = await (ViewModel.SelectedStop.IsCustomerStop
                            ? PrintReceipt(fileName)
                            : PrintReceipt(fileName, "Receipt_PrintEndOfDayReceipt"));
                    }
                }
                else
                {
                    Logger.Warning("MobiPrint not available: " + printerStatus);
                    if (printerStatus == PrintServiceStatus.PrintAppIsNotInstalled)
                    {
                        await ToastAndWait(ResourceStrings.Receipt_MobiPrintMissing);
                    }
                    else
                    {
                        await ToastAndWait(ResourceStrings.Receipt_MobiPrintNotConfigured);
                    }

                    archive = true;
                }

            }

            // Archiving and saving the selection happen only in 2020 mode, for formats other than
            // invoices, and not during a stop. "always" also requires neither demo nor delivery
            // mode. "onlyWhenPrinted" requires a print or an unavailable printer.
            if (Config.Is2020Mode && chosenFormat.ReceiptFormatType != ReceiptFormatType.Invoice && !DuringStop)
            {
                if ((!Config.IsDemoMode && !Config.IsDeliveryMode && Config.ArchiveReceiptAfterService == "always") ||
                    (Config.ArchiveReceiptAfterService == "onlyWhenPrinted" && (printed || archive)))
                {
                    ViewModel.ArchiveReceipt(generatedHTML, chosenFormat, printed);
                }

                if (Config.Is2020Mode)
                {
                    ViewModel.SaveSelection(chosenFormat.ReceiptFormatId, DuringStop);
                }
            }
        }

        /// <summary>
        /// Outside a stop it shows the resume-not-allowed alert and returns true; during a stop it
        /// returns false.
        /// </summary>
        protected override bool OnNavigationBack()
        {
            if (!DuringStop)
            {
                var dlg = new AlertDialog()
                {
                    Message = ResourceStrings.Common_ResumeStopNotAllowed,
                };
                dlg.Show();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prefixed to Vue-style receipts in ShowReceipt.
        /// </summary>
        private readonly string Utf8MetaTag = "<meta http-equiv='content-type' content='text/html; charset=utf-8' />\n";

        /// <summary>
        /// Trims trailing whitespace from each line and drops lines that end up empty, joining what
        /// remains with the platform newline. For example, "a  \n\n b" becomes "a\n b\n". Null or
        /// empty input is returned unchanged, and any exception also returns the original.
        /// </summary>
        private string RemoveBlankLines(string str)
        {
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    string cleaned;
                    using (var reader = new StringReader(str))
                    using (var inputWriter = new StringWriter())
                    {
                        for (string line; (line = reader.ReadLine()) != null;)
                        {
                            line = line.TrimEnd();
                            if (line.Length > 0)
                            {
                                inputWriter.WriteLine(line);
                            }
                        }

                        cleaned = inputWriter.ToString();
                    }

                    Logger.Debug($"Receipt cleanup -- old length: {str.Length}  new length: {cleaned.Length}");

                    return cleaned;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error cleaning up receipt");
            }

            return str;
        }

        /// <summary>
        /// Wraps a HybridWebView and turns two events into one-shot tasks: LoadingTask completes on
        /// LoadFinished, and UserFinishedTask completes on the first UserFinished call.
        /// </summary>
        protected class WebViewLayout : VerticalStackLayout
        {
            private HybridWebView webView;
            private TaskCompletionSource<bool> loading = new TaskCompletionSource<bool>();
            private TaskCompletionSource<string> userFinished =
              new TaskCompletionSource<string>();

            public Task<bool> LoadingTask { get => loading.Task; }
            public Task<string> UserFinishedTask { get => userFinished.Task; }

            public WebViewLayout(ReceiptWebView parent)
            {
                this.BackgroundColor = Xamarin.Forms.Color.White;

                webView = new HybridWebView()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };

                webView.LoadFinished += (object e, EventArgs s) =>
                {
                    // Completes the task that RenderReceipt waits on after SetHTMLContent.
                    loading.SetResult(true);
                };
                this.Children.Add(webView);
            }

            public void SetFinalHTMLAction(System.Action<string> final)
            {
                webView.FinalHtml = final;
            }

            public void SetHTMLContent(string htmlPage)
            {
                webView.LoadContent(htmlPage);
            }

            public void SetCallback(string callbackName, Action<string> callback)
            {
                webView.RegisterCallback(callbackName, callback);
            }

            public void UserFinished(string generatedHTML)
            {
                // TrySetResult keeps only the first posted HTML; later callbacks are ignored.
                userFinished.TrySetResult(generatedHTML);
            }
        }
    }
}
