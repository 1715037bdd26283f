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
        Disabled = None,
        [XmlEnum("1")]
        Select,
        SelectRoute = Select,
        [XmlEnum("2")]
        Manual,
        ByRouteId = Manual,
        [XmlEnum("3")]
        ManualPlusXfer,
        // Values that only callers name.
        Enabled = 4,
        Auto = 5,
        Enhanced = 6,
        ByLocationNumber = 7,
        RouteTemplate = 8,
        SendWirelessRequest = 9,
    }
}
