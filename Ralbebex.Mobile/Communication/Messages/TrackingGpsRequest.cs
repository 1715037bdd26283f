/*
 * Defines the XML body of a GPS tracking report, serialized under the root element MLW. The
 * request carries a route, a truck and a position fix as attributes. It may also nest a fix as a
 * GPS child element, which adds a speed unit. Every value is a string, so the caller decides how
 * coordinates and times are formatted. The command is passed to BaseRequest's constructor.
 */
using System.Diagnostics;
using System.Xml.Serialization;

using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <summary>
    /// Tracking gPs request
    /// </summary>
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class TrackingGpsRequest : BaseRequest
    {
        [XmlAttribute]
        public string RouteId { get; set; }

        [XmlAttribute]
        public string TruckId { get; set; }

        [XmlAttribute]
        public string Latitude { get; set; }

        [XmlAttribute]
        public string Longitude { get; set; }

        [XmlAttribute]
        public string Speed { get; set; }

        [XmlAttribute]
        public string FixQuality { get; set; }

        [XmlAttribute]
        public string Altitude { get; set; }

        [XmlAttribute]
        public string Direction { get; set; }

        [XmlAttribute]
        public string NoOfSat { get; set; }

        [XmlAttribute]
        public string SatTStamp { get; set; }

        /// <summary>
        /// Serialized as a child element named GPS. When the property is null, no GPS element is
        /// written.
        /// </summary>
        [XmlElement("GPS")]
        public GpsReportElement GpsElement { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. It starts the request as
        /// Commands.Unknown (9999).
        /// </summary>
        public TrackingGpsRequest()
            : this(Commands.Unknown)
        {
        }

        public TrackingGpsRequest(Commands cmd)
            : base(cmd)
        {
        }
    }

    /// <summary>
    /// Holds the nested fix data, written as attributes of the GPS element. Unlike the request's
    /// own attributes, it includes SpeedUnit.
    /// </summary>
    public class GpsReportElement
    {
        [XmlAttribute]
        public string Latitude { get; set; }

        [XmlAttribute]
        public string Longitude { get; set; }

        [XmlAttribute]
        public string Speed { get; set; }

        [XmlAttribute]
        public string SpeedUnit { get; set; }

        [XmlAttribute]
        public string FixQuality { get; set; }

        [XmlAttribute]
        public string Altitude { get; set; }

        [XmlAttribute]
        public string Direction { get; set; }

        [XmlAttribute]
        public string NoOfSat { get; set; }

        [XmlAttribute]
        public string SatTStamp { get; set; }
    }
}
