/*
 * Builds the confirm-load request under the MLW root element; the constructor hands
 * Commands.ConfirmLoad to the base, and the Successfully and Unsuccessfully values are sent as
 * plain string attributes.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class ConfirmLoadRequest : BaseRouteRequest
    {
        public ConfirmLoadRequest() : base(Commands.ConfirmLoad)
        {
        }

        [XmlAttribute("Successfully")]
        public string Successfully { get; set; }

        [XmlAttribute("Unsuccessfully")]
        public string Unsuccessfully { get; set; }
    }
}
