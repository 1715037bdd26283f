/*
 * Numbers the purpose preselect setting, serialized "0" to "2"; NONE, AllowPreselect and
 * RequireMatch alias the three members in order.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// PURP_PRESELECT
    /// </summary>
    public enum PreselectPurposeMode
    {
        [XmlEnum("0")]
        Disabled,
        NONE = Disabled,
        [XmlEnum("1")]
        MatchOrWarn,
        AllowPreselect = MatchOrWarn,
        [XmlEnum("2")]
        RequiredByOrder,
        RequireMatch = RequiredByOrder,
    }
}
