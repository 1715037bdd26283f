/*
 * Builds the validate and submit request messages for a scanned set of jobs. Each job maps to an
 * element that carries only its JobKey, in list order. The submit request also turns an empty
 * vehicle id into null and attaches the current route id only when a route is resolved and its
 * trip is in progress.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    class ScanRouteRequestBuilder {

        public static ScanRouteValidateRequest BuildValidateOrdersRequest(List<Job> jobs) {
            return new ScanRouteValidateRequest {
                Jobs = BuildJobsList(jobs),
            };
        }

        public static ScanRouteSubmitRequest BuildSubmitOrdersRequest(string vehicleId, List<Job> jobs) {
            var result = new ScanRouteSubmitRequest {
                VehicleId = StringUtil.NullIfEmpty(vehicleId),
                Jobs = BuildJobsList(jobs)
            };
            var route = Resolver.Resolve<IRoute>();
            if (route != null && route.IsTripInProgress) {
                result.RouteId = route.RouteId;
            }
            return result;
        }

        private static List<ScanRouteJobRequestElement> BuildJobsList(List<Job> jobs) {
            // A null jobs list makes Select throw ArgumentNullException, so callers must pass a
            // list, even an empty one.
            return jobs.Select(job => new ScanRouteJobRequestElement { Key = job.JobKey }).ToList();
        }

    }
}
