/*
 * Load-list scan response under root wGlnResponse. Its Job entries reuse the request shape of Key
 * and Items and add a numeric Status and a Desc text for each job.
 */
using Ralbebex.Mobile.Communication.Messages;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{

    [XmlRoot("wGlnResponse")]
    public class ScanRouteResponse : BaseGroupResponse
    {
        public const string JOB_NOT_FOUND = "Order not found";
        public const string JOB_ASSIGNED_PREFIX = "Order already assigned to ";

        [XmlArray("Jobs")]
        [XmlArrayItem("Job")]
        public List<ScanRouteJobResponseElement> Jobs { get; set; }
    }

    public class ScanRouteJobResponseElement : ScanRouteJobRequestElement
    {
        /// <summary>
        /// Status stays a raw integer here and is not mapped to any enum.
        /// </summary>
        [XmlAttribute]
        public int Status { get; set; }

        // checkin code, error/warning id
        [XmlAttribute]
        public string Desc { get; set; }
    }
}
