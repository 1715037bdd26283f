/*
 * Numbers the item completion option, serialized as "0" to "2", with each value having one alias
 * of the same number.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// ITEM_COMPLETE_OPT
    /// </summary>
    public enum ItemCompleteOption
    {
        [XmlEnum("0")]
        Close,
        Disabled = Close,
        [XmlEnum("1")]
        KeepOpen,
        OptionalServiceAll = KeepOpen,
        [XmlEnum("2")]
        ServiceAll,
        AlwaysServiceAll = ServiceAll,
    }
}
