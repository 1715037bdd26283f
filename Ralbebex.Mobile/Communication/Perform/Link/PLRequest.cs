/*
 * Adds the sync search parameters and the list of requested table names to PLBaseRequest.
 * PLOtaRequest, PLRouteRequest and PLUpdateRequest all inherit from it.
 */
using Ralbebex.Mobile.Communication.Perform.Records;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLRequest : PLBaseRequest
    {
        public SearchParams         SearchParams { get; set; }
        public List<RequestTable>   RequestTables { get; set; }
    }
}
