/*
 * Builds the off-clock request under MLW from BaseRequest with Commands.OffClock. It reports start
 * and end timestamps, truck, trailer, reason, odometer and fuel. All of them are string
 * attributes, so callers must format times and readings before assigning.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Routing.Messages
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class OffClockRequest : BaseRequest
    {
        public OffClockRequest() : base(Commands.OffClock)
        {
        }

        [XmlAttribute]
        public string StartTStamp { get; set; }

        [XmlAttribute]
        public string EndTStamp { get; set; }

        [XmlAttribute]
        public string TruckId { get; set; }

        [XmlAttribute]
        public string TrailerId { get; set; }

        [XmlAttribute]
        public string Reason { get; set; }

        [XmlAttribute]
        public string Odometer { get; set; }

        [XmlAttribute]
        public string Fuel { get; set; }
    }
}
