/*
 * Numbers how stops are grouped, serialized as "0" to "3"; None, CustomerAddress and Sequential
 * alias Disabled, CustomerAndAddress and Unrestricted.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// GROUP_STOPS
    /// </summary>
    public enum GroupStops
    {
        [XmlEnum("0")]
        Disabled,
        None = Disabled,
        [XmlEnum("1")]
        Customer,
        [XmlEnum("2")]
        CustomerAndAddress,
        CustomerAddress = CustomerAndAddress,
        [XmlEnum("3")]
        Unrestricted,
        Sequential = Unrestricted,
    }
}
