/*
 * Through XmlEnum, these members serialise to XML as "0" and "1" rather than by their names.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    public enum GlympseMessageType
    {
        [XmlEnum("0")]
        OnEnroute,
        [XmlEnum("1")]
        OnRouteReceive
    }
}
