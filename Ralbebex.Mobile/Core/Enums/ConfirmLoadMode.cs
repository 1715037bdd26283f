/*
 * Numbers the load-confirm setting, serialized as "0" to "2"; IsEnabled in Enums/Extensions treats
 * both nonzero values as enabled.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// LOAD_CONFIRM2
    /// </summary>
    public enum ConfirmLoadMode
    {
        [XmlEnum("0")]
        Disabled,
        Off = Disabled,

        [XmlEnum("1")]
        Enabled,
        Count = Enabled,

        [XmlEnum("2")]
        EnabledScanCompletes,
        Automatic = EnabledScanCompletes,
    }
}
