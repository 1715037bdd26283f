/*
 * Supplies receipt data for the selected stop to a web-based receipt view: which formats to offer,
 * whether to print, HTML generation, and background persistence of the result and the chosen
 * format. In 2020 mode the format stored on the stop by SaveSelection is offered alone, and
 * otherwise all formats for the stop's receipt type are listed. Generation, final HTML writing,
 * archiving and selection saving all run through Task.Run. Archiving and selection saving copy the
 * stop data they need first, and neither reports a failure to the caller.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ReceiptWebViewModel : MlxViewModel
    {
        [Dependency]
        public IFormatReceiptService FormatReceiptService { get; set; }

        [Dependency]
        public ILegacyFormatReceiptService LegacyFormatReceiptService { get; set; }
        
        [Dependency]
        public IRoutingService Routing { get; set; }

        public virtual Stop SelectedStop { get; set; }

        public ReceiptFormatType ReceiptTypeForStop
        {
            get { return StopUtil.ReceiptTypeForStop(SelectedStop); }
        }

        public IEnumerable<SyncResponseReceiptFormat> ReceiptsForCurrentStop
        {
            // A stored previous selection takes precedence over the full list for the stop's
            // receipt type.
            get { return PreviousReceipt ?? FormatReceiptService.ReceiptFormatOptions(this.ReceiptTypeForStop); }
        }

        // Devel & user-outpur aid ...

        protected string StopReceiptIdentifier
        {
            // In 2020 mode the final receipt is keyed by the stop's last service LUID, and
            // otherwise by StopId.
            get { return Config.Is2020Mode ? SelectedStop.T2020LastServiceLUID.ToString() : SelectedStop.StopId; }
        }

        public bool WantToPrint
        {
            // && binds tighter than ||, so this is true for delivery mode, for a Bill receipt, or
            // when printing after service is configured and the stop itself asks for a receipt.
            get { return Config.IsDeliveryMode || ReceiptTypeForStop == ReceiptFormatType.Bill || Config.PrintReceiptAfterService && SelectedStop.PrintReceipt; }     // Let's recalculate this everytime...
        }

        private IEnumerable<SyncResponseReceiptFormat> PreviousReceipt
        {
            get
            {
                // Outside 2020 mode, or when the stop's saved receipt id matches no format, this
                // yields null so ReceiptsForCurrentStop falls back to the full list.
                if (Config.Is2020Mode)
                {
                    SyncResponseReceiptFormat lastStopReceipt = FormatReceiptService.ReceiptFormatById(SelectedStop.SelectedReceipt);
                    if (lastStopReceipt != null)
                    {
                        return new SyncResponseReceiptFormat[] { lastStopReceipt };
                    }
                }
                return null;
            }
        }

        // Receipt persistence management...

        public void ArchiveReceipt(string receiptHTML, SyncResponseReceiptFormat chosenFormat, bool printed = false)
        {
            // Copied before the background task starts, so the archive uses the stop as it was at
            // call time even if SelectedStop changes meanwhile.
            int lastServiced = SelectedStop.T2020LastServiceLUID;
            string stopName = SelectedStop.StopName;

            Task.Run(() =>
            {
                try
                {
                    // Turns escaped two-character sequences back into real characters: backslash-n
                    // becomes a newline, backslash-t a tab, and backslash-quote a quote, so the
                    // text a\nb becomes two lines.
                    var receipt = new System.Text.RegularExpressions.Regex("\\\\n").Replace(receiptHTML, "\n");
                    receipt = new System.Text.RegularExpressions.Regex("\\\\t").Replace(receipt, "\t");
                    receipt = new System.Text.RegularExpressions.Regex("\\\\\"").Replace(receipt, "\"");
                    Logger.Information("Saving receipt data...");
                    LegacyFormatReceiptService.SaveReceiptToDB(receipt, lastServiced, chosenFormat, printed);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error archiving receipt for stop: " + stopName);
                }
            });
        }

        internal void SaveSelection(string receiptId, bool duringStop = false)
        {
            // During a stop the selection is not persisted. Otherwise the stop object is captured,
            // and its SelectedReceipt is set and saved in the background, where PreviousReceipt
            // then finds it in 2020 mode.
            if (!duringStop)
            {
                var stop = SelectedStop;
                Task.Run(() =>
                {
                    try
                    {
                        stop.SelectedReceipt = receiptId;
                        Routing.SaveStop(stop);
                    }
                    catch (Exception) { }
                });
            }
        }

        // Asynchronously generate HTML from receiptFormat...

        public virtual Task<string> GenerateReceipt(SyncResponseReceiptFormat chosenReceiptFormat)
        {
            return Task.Run(() =>
            {
                Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.ReceiptViewed);
                // Passes OriginalStopId to StringUtil.StringOrDefault with StopId as the fallback,
                // and the result is the id the legacy formatter receives.
                String stopIdForReceipt = StringUtil.StringOrDefault(SelectedStop.OriginalStopId, SelectedStop.StopId);

                string receiptHTML = LegacyFormatReceiptService.FormatReceipt(stopIdForReceipt, chosenReceiptFormat);
                return receiptHTML;
            });
        }

        // Also asynchronously save final HTML...

        public Task<string> WriteFinalReceipt(string generatedHTML)
        {
            return Task.Run<string>(() =>
            {
                // StopReceiptIdentifier is read when the task runs, not when this method is
                // called.
                return FormatReceiptService.SaveFinalHTML(StopReceiptIdentifier, generatedHTML);
            });
        }
    }
}
