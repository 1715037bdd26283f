/*
 * Builds the driver activity request under MLW from BaseRequestWithFD rather than a route request
 * base. Start and end timestamps are plain strings, so callers must format them before assigning.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class DriverActivityRequest : BaseRequestWithFD
    {
        public DriverActivityRequest() : base(Commands.DriverActivity)
        {
        }

        [XmlAttribute]
        public string StartTStamp { get; set; }

        [XmlAttribute]
        public string EndTStamp { get; set; }

        [XmlAttribute]
        public string ActivityType { get; set; }

        [XmlAttribute]
        public string ActivityId { get; set; }
    }
}
