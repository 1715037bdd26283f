using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// GLYMPSE_NOTIF
    /// </summary>
    public enum GlympseNotificationType
    {
        /// <summary>
        /// Config values are XmlEnum digits 0 to 2.
        /// </summary>
        [XmlEnum("0")]
        None,
        [XmlEnum("1")]
        SMS,
        [XmlEnum("2")]
        EMAIL
    }
}
