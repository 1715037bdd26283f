/*
 * Builds the delay route exception request under the MLW root element; the constructor passes
 * Commands.DelayRouteException to the base. Action, truck, trailer, stop and location key are sent
 * as string attributes.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this class's members.
    /// </summary>
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class DelayRequest : BaseRouteRequestWithFD
    {
        public DelayRequest() : base(Commands.DelayRouteException)
        {
        }

        [XmlAttribute]
        public string Action { get; set; }

        [XmlAttribute]
        public string TruckId { get; set; }

        [XmlAttribute]
        public string TrailerId { get; set; }

        [XmlAttribute]
        public string StopId { get; set; }

        [XmlAttribute]
        public string LocationKey { get; set; }
    }
}
