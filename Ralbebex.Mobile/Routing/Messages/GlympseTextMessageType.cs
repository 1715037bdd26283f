/*
 * In XML, these members are written as "0" and "1" through XmlEnum, not by name.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    public enum GlympseTextMessageType
    {
        [XmlEnum("0")]
        SentByDevice,
        [XmlEnum("1")]
        SentByServer
    }
}
