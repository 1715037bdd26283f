/*
 * Builds the end-of-trip request under MLW with Commands.EndOfTrip. It reports the truck, trailer,
 * stop, location key, end odometer, mode and a reason id with a note, all as string attributes, so
 * numeric readings must be formatted by the caller.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class EndOfTripRequest : BaseRouteRequestWithFD
    {
        public EndOfTripRequest() : base(Commands.EndOfTrip)
        {
        }

        [XmlAttribute]
        public string TruckId { get; set; }

        [XmlAttribute]
        public string TrailerId { get; set; }

        [XmlAttribute]
        public string StopId { get; set; }

        [XmlAttribute]
        public string LocationKey { get; set; }

        [XmlAttribute]
        public string EndOdometer { get; set; }

        /// <summary>
        /// The attribute name is lowercase "mode", unlike the other attributes in this class.
        /// </summary>
        [XmlAttribute("mode")]
        public string Mode { get; set; }

        [XmlAttribute]
        public string ReasonId { get; set; }

        [XmlAttribute]
        public string ReasonNote { get; set; }
    }
}
