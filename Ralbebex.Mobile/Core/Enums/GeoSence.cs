/*
 * Numbers the auto-arrive setting, with XmlEnum mapping None, AutoArrive, AutoComplete and Both to
 * "0" through "3".
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// AUTO_ARRIVE
    /// </summary>
    public enum GeoSence
    {
        [XmlEnum("0")]
        None,
        [XmlEnum("1")]
        AutoArrive,
        [XmlEnum("2")]
        AutoComplete,
        [XmlEnum("3")]
        Both
    }
}
