/*
 * Builds the Glympse request under MLW from BaseRequest with Commands.Glympse, carrying a message
 * id, route, stop and numeric Type. Emails and text messages are written inside wrapper elements,
 * unlike the unwrapped lists used elsewhere in these messages.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class GlympseRequest : BaseRequest
    {
        public GlympseRequest() : base(Commands.Glympse)
        {
        }

        [XmlAttribute]
        public string GlympseMessageId { get; set; }

        [XmlAttribute]
        public string RouteId { get; set; }

        [XmlAttribute]
        public string StopId { get; set; }

        [XmlAttribute(DataType = "int")]
        public int Type { get; set; }

        /// <summary>
        /// XmlArray and XmlArrayItem produce an Emails element holding one Email child per item.
        /// </summary>
        [XmlArray("Emails")]
        [XmlArrayItem("Email")]
        public List<EmailElement> Emails { get; set; }

        [XmlArray("TextMessages")]
        [XmlArrayItem("TextMessage")]
        public List<TextMessageElement> TextMessages { get; set; }
    }

    public class EmailElement
    {
        [XmlAttribute]
        public string Value { get; set; }
    }

    public class TextMessageElement
    {
        [XmlAttribute]
        public string Value { get; set; }

        /// <summary>
        /// An int attribute is always written, so an unset Type appears as "0".
        /// </summary>
        [XmlAttribute]
        public int Type { get; set; }
    }
}
