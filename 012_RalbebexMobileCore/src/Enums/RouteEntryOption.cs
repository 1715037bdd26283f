using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// TRIP_ENTRY_OP
    /// </summary>
    public enum RouteEntryOption
    {
        /// <summary>
        /// Serialized as XmlEnum digits 0 to 3; member order alone does not set them.
        /// </summary>
        [XmlEnum("0")]
        None,
        [XmlEnum("1")]
        Select,
        [XmlEnum("2")]
        Manual,
        [XmlEnum("3")]
        ManualPlusXfer
    }
}
