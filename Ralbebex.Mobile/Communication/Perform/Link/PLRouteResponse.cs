/*
 * Response that carries a list of RouteRecord items on top of PLResponse's timestamps and message
 * IDs.
 */
using Ralbebex.Mobile.Communication.Perform.Records;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLRouteResponse : PLResponse
    {
        public List<RouteRecord> Routes { get; set; }
    }
}
