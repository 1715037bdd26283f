/*
 * Gathers diagnostic context about the device, app configuration, current route and recent
 * activity into a string-keyed dictionary, then serializes it to JSON. Route data comes from the
 * resolved IRoute, falling back to the routing database when none is registered. AddAppInfo
 * catches its own exceptions, and BuildJsonAppInfo catches any failure around the whole build.
 * Values are resolved from the container on every call, so nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class AppInfoUtil : IAppInfoUtil
    {
        /// <summary>
        /// Keys are inserted with Add, so a dictionary that already holds one of them throws. The
        /// catch then records the message under "ERROR", and keys added before the failure remain
        /// in the dictionary.
        /// </summary>
        public void AddAppInfo(Dictionary<string, dynamic> infoDict)
        {
            try
            {
                var config = Resolver.Resolve<IConfiguration>();
                var deviceInfo = config?.DeviceInfo;
                infoDict.Add("DeviceId", GetNonEmptyString(deviceInfo?.DeviceId));
                infoDict.Add("ESN", GetNonEmptyString(deviceInfo?.ESN));
                infoDict.Add("OrgId", GetNonEmptyString(deviceInfo?.OrgId));
                infoDict.Add("GroupId", GetNonEmptyString(deviceInfo?.GroupId));
                infoDict.Add("GroupName", GetNonEmptyString(deviceInfo?.GroupName));

                var appInfo = config?.ApplicationInfo;
                if (appInfo != null)
                {
                    infoDict.Add("AppMode", appInfo.ApplicationMode.ToString());
                    infoDict.Add("AppEnv", appInfo.Environment.ToString());
                }


                if ( config?.Is2020Mode == true ) 
                {
                    // Unlike the other device fields this value is not passed through
                    // GetNonEmptyString, so it can be stored as null.
                    infoDict.Add("CenterKey", deviceInfo?.CenterKey);
                }

                IRoute route = Resolver.Resolve<IRoute>();
                if (route == null)
                {
                    // If the database lookup also fails, the route stays null. The route fields
                    // then read "UNDEFINED" and StopStatus holds the single "<Route not defined>"
                    // entry.
                    route = RetrieveRouteFromDb();
                }
                infoDict.Add("DriverId", GetNonEmptyString(route?.DriverId));
                infoDict.Add("RouteId", GetNonEmptyString(route?.RouteId));
                infoDict.Add("RouteName", GetNonEmptyString(route?.Name));
                infoDict.Add("StopStatus", GetStopStatusLog(route));
                // Evaluates to null when no platform service is resolved, because of the
                // null-conditional call.
                infoDict.Add("IsDualApp", Resolver.Resolve<IPlatformSpecificService>()?.IsDualApp().ToString());
            }
            catch (Exception e)
            {
                infoDict.Add("ERROR", $"Exception adding MLX context: {e.Message}");
            }
        }

        /// <summary>
        /// The steps run in order: context, route update log, then activity log. AddAppInfo handles
        /// its own exceptions, but a failure in either log step or in serialization makes the
        /// method return an error string instead of JSON.
        /// </summary>
        public string BuildJsonAppInfo()
        {
            try
            {
                Dictionary<string, dynamic> fileInfoProperties = new Dictionary<string, dynamic>();
                AddAppInfo(fileInfoProperties);
                AddRouteUpdateLog(fileInfoProperties);
                AddActivityLog(fileInfoProperties);
                // Newtonsoft serializes the dictionary as one JSON object, and the list values
                // become JSON arrays.
                var str = JsonConvert.SerializeObject(fileInfoProperties);


                return str;
            }
            catch (Exception e)
            {
                return "Exception building description: " + e.Message;
            }
        }

        private void AddRouteUpdateLog(Dictionary<string, dynamic> infoDict)
        {
            var list = Resolver.Resolve<IRoutingService>()?.GetRouteUpdateLog();
            if (list != null)
            {
                infoDict.Add("RouteUpdateLog", list);
            }
        }

        private void AddActivityLog(Dictionary<string, dynamic> infoDict)
        {
            // The activity log key is added only when the page service resolves. A missing service
            // leaves the key out of the output rather than failing.
            var currentPage = Resolver.Resolve<GARVEVEX.Foundation.Ui.Core.Interfaces.ICurrentPageService>();

            if (currentPage != null)
            {
                var list = currentPage.GetActivityLog();
                infoDict.Add("ActivityLog", list);
            }
        }


        private IRoute RetrieveRouteFromDb()
        {
            try
            {
                // Any exception from the lookup is swallowed, so a database problem turns into a
                // null route instead of an error.
                return Resolver.Resolve<IRoutingService>()?.RetrieveRouteFromDb();
            }
            catch
            {
                return null;
            }
        }

        private List<string> GetStopStatusLog(IRoute route)
        {
            var statusList = new List<string>();
            var stops = route?.ServicedTrip?.Stops;

            if (stops != null)
            {
                foreach (var stop in stops)
                {
                    // Uses a 24-hour invariant-culture format, so the output does not depend on
                    // device locale. For example, StopId "S1", status COMPLETE and an update at
                    // 2:05:09 pm produce "S1 | COMPLETE | 14:05:09".
                    var time = stop.LastStatusUpdateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                    statusList.Add($"{stop.StopId} | {stop.Status} | {time}");
                }
            }
            else
            {
                statusList.Add("<Route not defined>");
            }
            return statusList;
        }

        /// <summary>
        /// Replaces both null and "" with the default. Whitespace-only strings are returned
        /// unchanged.
        /// </summary>
        private string GetNonEmptyString(string str, string defaultStr = "UNDEFINED")
        {
            if (String.IsNullOrEmpty(str))
            {
                return defaultStr;
            }
            return str;
        }

        /// <summary>
        /// Applies the same "UNDEFINED" fallback as the DeviceId entry in AddAppInfo, resolving the
        /// configuration again on each read.
        /// </summary>
        public string UserID => GetNonEmptyString(Resolver.Resolve<IConfiguration>()?.DeviceInfo?.DeviceId );

        public string OrgID =>  GetNonEmptyString(Resolver.Resolve<IConfiguration>()?.DeviceInfo?.OrgId);
    }
}
