using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Messages
{
    /// <summary>
    /// XmlEnum writes each member as its number, so the names can change without breaking XML
    /// messages.
    /// </summary>
    public enum ReceiptFormatType
    {
        [XmlEnum("0")]
        None = 0,
        [XmlEnum("1")]
        Stop = 1,

        [XmlEnum("2")]
        Workflow = 2,

        [XmlEnum("3")]
        MidDayReconcile = 3,

        [XmlEnum("4")]
        EndDayReconcile = 4
    }
}
