/*
 * Numbers the guide-by-sequence setting, serialized "0" to "2", with Off as an alias of Disabled.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// PURP_GUIDE_BY_SEQ
    /// </summary>
    public enum PurposeGuideBySeq
    {
        [XmlEnum("0")]
        Disabled,
        Off = Disabled,
        [XmlEnum("1")]
        Enabled,
        [XmlEnum("2")]
        EnabledWithPrompt
    }
}
