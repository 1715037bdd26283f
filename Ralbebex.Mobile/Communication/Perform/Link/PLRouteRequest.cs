/*
 * Request that adds a list of GuidLuidMap entries to PLRequest's search parameters and tables.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Persistence.Routing;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLRouteRequest : PLRequest
    {
        public List<GuidLuidMap> GuidLuidMaps { get; set; }
    }
}
