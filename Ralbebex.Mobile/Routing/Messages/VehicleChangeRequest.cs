using Ralbebex.Mobile.Communication.Enums;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [XmlRoot("MLW")]
    public class VehicleChangeRequest : BaseRouteRequest
    {
        /// <summary>
        /// Gets or sets the vehicle id.
        /// </summary>
        /// <value>
        /// The vehicle id.
        /// </value>
        [XmlAttribute]
        public string VehicleId { get; set; }

        /// <summary>
        /// Always sent with the CHNGVH command.
        /// </summary>
        public VehicleChangeRequest()
            : base(Commands.CHNGVH)
        {
        }
    }
}
