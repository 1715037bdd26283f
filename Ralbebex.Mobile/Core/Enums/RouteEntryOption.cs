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
        RouteTemplate = Select,
        [XmlEnum("2")]
        Manual,
        ByRouteId = Manual,
        // The 2020 names: entry enabled is the manual entry, the enhanced one adds transfers
        // (the manual entry page shows Transfer for it); an automatic route is requested.
        Enabled = Manual,
        [XmlEnum("3")]
        ManualPlusXfer,
        Enhanced = ManualPlusXfer,
        // The second manual entry the 2020 route entry opens the manual entry page for.
        ByLocationNumber = ManualPlusXfer,
        // Values that only callers name.
        Auto = 5,
        SendWirelessRequest = Auto,
    }
}
