/*
 * Turns a chosen receipt format into receipt HTML. The format's template, code and style are
 * base64-decoded, and the route, device info, selected stop, print path and log level are
 * serialized into one JSON string. VueReceiptBuilder combines these into HTML, which is saved
 * through FormatReceiptService and returned. In 2020 mode, shadow items are injected into the
 * route before serialization and the route is processed again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Utils;
using Newtonsoft.Json;
using Acr.XamForms.SignaturePad;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Ui.Controls;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Ui.Helpers;
using System.Text;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Enums;


namespace Ralbebex.Mobile.Ui.ViewModels
{
    class VueReceiptViewModel : ReceiptWebViewModel
    {
        /// <summary>
        /// The label switches between print and continue according to WantToPrint.
        /// </summary>
        public string ButtonText => Localization.GetString(WantToPrint ? "Receipt_Print" : "Receipt_Continue");
       
        [Unity.Dependency]
        public IRoute Route { get; set; }


        [Unity.Dependency]
        public IMLFileSystemService MLFileService { get; set; }

        private string BuildMLXDataJsonObject()
        {
            try
            {
                var dataObj = new Dictionary<string, object>();

                // Shadow items are injected before serialization so the JSON includes them;
                // ProcessRoute runs only after a successful serialization.
                if (Config.Is2020Mode)
                {
                    ShadowItemsUtil.InjectShadowItems(Route);
                }

                dataObj["route"] = Route;
                dataObj["deviceInfo"] = Config.DeviceInfo;
                dataObj["selectedStopId"] = SelectedStop.StopId;
                dataObj["receiptPrintPath"] = MLFileService.GetReceiptPrintPath();
                if (Config.Is2020Mode)
                {
                    dataObj["purposes"] = Config.Purposes.Purpose;
                }

                dataObj["logLevel"] = Logger.IsDebugEnabled ? "debug" : "info";

                // Null-valued properties are left out of the JSON rather than written as null.
                var settings = new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore};

                var res = JsonConvert.SerializeObject(dataObj, settings);

                if (Config.Is2020Mode)
                {
                    ShadowItemsUtil.ProcessRoute(Route);
                }

                return res;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not create JSON object");
                // Any failure yields an empty JSON object, so the receipt is still built, just
                // without data.
                return "{}";
            }

        }

        public override Task<string> GenerateReceipt(SyncResponseReceiptFormat chosenReceiptFormat)
        {
            // All the work runs on a thread-pool thread; an exception there faults the returned
            // task.
            return Task.Run(() =>
            {
                GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_RECEIPTS_VUE);
                string template = FromBase64String(chosenReceiptFormat.Template);
                string html = FromBase64String(chosenReceiptFormat.Code); 
                string style = FromBase64String(chosenReceiptFormat.Style);
                string data = BuildMLXDataJsonObject();
                VueReceiptBuilder vueReceiptBuilder = new VueReceiptBuilder();
                string receiptHTML = vueReceiptBuilder.Build(html, style, data, template);
                Logger?.Information( "Receipt size: " + KB(receiptHTML) + "  data size: " + KB(data));
                FormatReceiptService.SaveRawHTML(StopReceiptIdentifier, receiptHTML);
                return receiptHTML;
            });

        }

        private string FromBase64String(string base64)
        {
            // Null or empty input gives an empty string; malformed base64 makes
            // Convert.FromBase64String throw a FormatException.
            return string.IsNullOrEmpty(base64) ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        private string KB(string str)
        {
            // Counts characters, not bytes, with integer division: 2,500 characters gives "2 KB",
            // and null gives "0 KB".
            int kb = str?.Length / 1000 ?? 0;
            return kb.ToString() + " KB";
        }
    }
}
