/*
 * Marked Flags, with None 0, SMS 1 and EMAIL 2, so the two channels combine bitwise to 3.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// GLYMPSE_NOTIF
    /// </summary>
    [System.Flags]
    public enum GlympseNotificationType
    {
        [XmlEnum("0")]
        None,
        [XmlEnum("1")]
        SMS,
        Sms = SMS,
        [XmlEnum("2")]
        EMAIL,
        Email = EMAIL,
    }
}
