/*
 * Transfer-in request, sent by default with the TRFR command under root MLW. It carries full Stop
 * models plus StopIndex sequence entries. Because Stops uses XmlElement on a list, each stop is
 * written as its own Stops element with no wrapper. The command constructor lets another command
 * reuse this shape.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "MLW", IsNullable = false)]
    public class TransferStopsInRequest : BaseRouteRequest, IStopResequenceRequest
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Stops", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Stop> Stops
        {
            get;
            set;
        }

        public List<StopIndex> StopIndices { get; set; }

        public TransferStopsInRequest()
            : this(Commands.TRFR)
        {
        }

        public TransferStopsInRequest(Commands cmd)
            : base(cmd)
        {
        }
    }


}
