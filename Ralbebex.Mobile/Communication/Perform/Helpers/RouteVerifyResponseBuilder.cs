/*
 * Builds the serialized reply to a route verify request. BuildResponse first collects the
 * requested route names that are absent from the in-memory "RouteRecord" store. It then fills the
 * reply with the request's command, a UTC timestamp and the org and group ids from Config, and
 * maps the status code to a wireless result code. Config is set by Unity property injection
 * through [Dependency], so it must be populated before BuildResponse runs.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Core.Exceptions;
using Ralbebex.Mobile.Core.Interfaces;

using Ralbebex.Mobile.Communication.Enums;
using Unity;

using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Helpers;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Communication.Perform.Records;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    class RouteVerifyResponseBuilder
    {
        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        public string BuildResponse(RouteVerifyRequest req, AefStatusCode statusCode)
        {
            string missingRoutes = BuildMissingRouteList(req);

            RouteVerifyResponse resp = new RouteVerifyResponse
            {
                Type = req.Cmd,
                TStamp = DateTimeUtil.UtcNowString(),
                OrgId = Config.DeviceInfo.OrgId,
                GroupId = Config.DeviceInfo.GroupId
            };

            // Only the success path carries a missing-route list: a null list gives RESP_OK, and
            // any names give the no-change-in-route code plus the comma-joined names.
            if (statusCode == AefStatusCode.SUCCESS)
            {
                if (missingRoutes == null)
                {
                    resp.Res = WGlnCommHelper.RESP_OK;
                }
                else
                {
                    resp.Res = WirelessResponseCodeUtil.ToIntString(WirelessResponseCodes.WLN_RESPONSE_CODE_NO_CHANGE_IN_ROUTE);
                    resp.MissingRoutes = missingRoutes;
                }
            }
            else if (statusCode == AefStatusCode.ERROR_MLX_SYNC_CANCELED)
            {
                resp.Res = WirelessResponseCodeUtil.ToIntString(WirelessResponseCodes.WLN_RESPONSE_CODE_MLX_SYNC_CANCELED);
            }
            else if (statusCode == AefStatusCode.ERROR_TIMEOUT_WAITING_FOR_RESPONSE)
            {
                resp.Res = WirelessResponseCodeUtil.ToIntString(WirelessResponseCodes.WLN_RESPONSE_CODE_TIMEOUT_WAITING_FOR_RESPONSE);
            }
            else
            {
                // Any status other than the three handled above is reported as the general error
                // code.
                resp.Res = WirelessResponseCodeUtil.ToIntString(WirelessResponseCodes.WLN_RESPONSE_CODE_ERROR);
            }

            return WGlnCommHelper.SerializeBody(resp);
        }

        HashSet<string> BuildRouteNameSet()
        {
            HashSet<string> set = new HashSet<string>();

            // Each stored route contributes one key; routes with the same key collapse into one
            // set entry.
            var list = MemTableStore.getMemRecordStore("RouteRecord");
            foreach (EMobileRecord record in list)
            {
                string key = BuildRouteKey(record as RouteRecord);
                set.Add(key);
            }

            return set;
        }

        /// <summary>
        /// The key is the route number alone when there is no transfer center; otherwise it is
        /// "[center]route", so center "12" and route "340" give "[12]340". Requested names match
        /// only in that same form.
        /// </summary>
        string BuildRouteKey(RouteRecord rec)
        {
            if (string.IsNullOrEmpty(rec.transferCenterNumber))
            {
                return rec.routeNumber;
            }
            else
            {
                return string.Format("[{0}]{1}", rec.transferCenterNumber, rec.routeNumber);
            }
        }

        string BuildMissingRouteList(RouteVerifyRequest req)
        {
            StringBuilder builder = new StringBuilder();
            HashSet<string> set = BuildRouteNameSet();
            // Split does not trim, so " 340" will not match "340".
            string[] array = req.RouteNames.Split(',');
            if (array != null)
            {
                foreach (var item in array)
                {
                    // Request order is kept, and a missing name that appears twice in the request
                    // is listed twice.
                    if (!set.Contains(item))
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(",");
                        }
                        builder.Append(item);
                    }
                }
            }

            // Returns null rather than an empty string when nothing is missing, which
            // BuildResponse tests to pick RESP_OK.
            if (builder.Length > 0)
            {
                return builder.ToString();
            }
            else
            {
                return null;
            }
        }
    }
}
