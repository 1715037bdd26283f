/*
 * Numbers the close-by purpose setting, serialized through XmlEnum as "0", "1" or "2", with one or
 * two aliases per value.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// TPURP_CLOSE_BY
    /// </summary>
    public enum CloseByPurpose
    {
        [XmlEnum("0")]
        Disabled,
        NONE = Disabled,
        [XmlEnum("1")]
        Allowed,
        Step1 = Allowed,
        True = Allowed,
        [XmlEnum("2")]
        Required,
        Step2 = Required,
    }
}
