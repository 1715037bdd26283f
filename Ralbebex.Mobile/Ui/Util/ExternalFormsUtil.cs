using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Unity;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Util
{
    public static class ExternalFormsUtil
    {
        //In-memory cache of the URL keys
        static Dictionary<string, List<string>> stopMap = new Dictionary<string, List<string>>();
        /// <summary>
        /// Resolved once when the class is first used, so the container must already be set up by
        /// then.
        /// </summary>
        static IConfiguration Config = Resolver.Resolve<IConfiguration>();
        static ILoggerService Logger = Resolver.Resolve<ILoggerService>();

        /// <summary>
        /// Create a URI containing the given URL and parameters
        /// Assumes only one {0} (for the form key) is present in the URL
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramDelimiter"></param>
        /// <param name="urlParams"></param>
        /// <returns></returns>
        public static Uri Create(string url, string paramDelimiter = "+", params string[] urlParams)
        {
            // The parameters are always joined with a comma and a space, and paramDelimiter is not
            // used. The joined text is URL-encoded and put in the single {0} of the URL.
            return new Uri(string.Format(url, WebUtility.UrlEncode(string.Join(", ", urlParams))));
        }

        /// <summary>
        /// Download a URL-specific payload onto the device
        /// </summary>
        public static void DownloadForms()
        {
            if (!Config.ExternalFormsEnabled) return;

            // Keys from every stop of the serviced trip go into one download request.
            var urlKeys = Resolver.Resolve<IRoute>().ServicedTrip.Stops.SelectMany(s => GetStopUrlKeys(s));
            if ((urlKeys).Any())
            {
                var uri = Create(Config.ExternalFormsURLDown, ", ", urlKeys.ToArray());
                Logger.Information($"External forms -- downloading forms, URL: \"{uri}\"");
                Device.OpenUri(uri);
            }
        }

        /// <summary>
        /// Trigger a particular form
        /// </summary>
        /// <param name="formKey">Key that uniquely identifies the form to trigger</param>
        public static void TriggerForm(string formKey)
        {
            var uri = Create(Config.ExternalFormsURLView, urlParams:formKey);
            Logger.Information($"External forms -- triggering form, URL: \"{uri}\"");
            Device.OpenUri(uri);
        }

        /// <summary>
        /// Trigger the forms that are downloaded for a stop
        /// </summary>
        public static async Task TriggerForms(Stop stop)
        {
            // The feature is tracked only when the stop has at least one form key.
            if (GetStopUrlKeys(stop).Any())
            {
                Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_EXTERNAL_FORMS);
            }

            foreach (var urlKey in GetStopUrlKeys(stop))
            {
                ExternalFormsUtil.TriggerForm(urlKey);
                // Each form open waits 100 ms before the next one.
                await Task.Delay(100);  //Throttling for app-to-app trigger
            }
        }

        /// <summary>
        /// Determine the appropriate key name for each named place at a stop
        /// Keys are separated by commas
        /// </summary>
        /// <param name="stop"></param>
        /// <returns></returns>
        public static List<string> GetStopUrlKeys(Stop stop)
        {
            var stopId = stop.StopId;

            // A stop without an id gets an empty list and is not cached.
            if (string.IsNullOrEmpty(stopId)) return new List<string>();

            // The result for each stop id, empty or not, is cached for the life of the process, so
            // a later change to the expression or stop data is not picked up.
            if (!stopMap.ContainsKey(stopId))
            {
                var urlKeys = new List<string>();

                var extractor = Resolver.Resolve<PropertyExtractor>();
                var keys = extractor.GetPropertyValue(stop.Id, Config.ExternalFormsExpression);

                if (!string.IsNullOrEmpty(keys) && keys != extractor.NotApplStr)
                {
                    try
                    {
                        // Keys are split on bare commas and not trimmed, so in "a, b" the second
                        // key keeps its leading space.
                        urlKeys.AddRange(keys.Split(',').ToList());
                    }
                    catch
                    {
                        Logger.Information($"External forms -- unable to parse forms expression, expression: \"{Config.ExternalFormsExpression}\", value: \"{keys}\"");
                    }
                    
                }

                stopMap.Add(stopId, urlKeys);
            }

            return stopMap[stopId];
        }
    }
}
