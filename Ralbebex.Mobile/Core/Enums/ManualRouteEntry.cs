/*
 * Numbers the manual route entry setting, serialized "0" to "2"; TextEntry and DropdownEntry alias
 * Required and Optional.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// RTE_ENTRY
    /// </summary>
    public enum ManualRouteEntry
    {
        [XmlEnum("0")]
        Disabled,

        [XmlEnum("1")]
        Required,
        TextEntry = Required,

        [XmlEnum("2")]
        Optional,
        DropdownEntry = Optional,
    }
}
