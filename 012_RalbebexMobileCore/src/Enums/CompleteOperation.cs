using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// COMPLETE_OP
    /// </summary>
    public enum CompleteOperation
    {
        /// <summary>
        /// Serialized values are the XmlEnum digits shown.
        /// </summary>
        [XmlEnum("0")]
        CompleteStop,
        [XmlEnum("1")]
        CompleteJob,
        [XmlEnum("2")]
        CompleteItem
    }
}
