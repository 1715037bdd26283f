/*
 * Payment levels serialized to XML as codes 1 to 4; PaymentType and BatchUnallocated have no
 * XmlEnum code.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums.Payments
{
    public enum PaymentLevel
    {
        [XmlEnum("1")]
        Stop = 1,
        [XmlEnum("2")]
        Job = 2,
        [XmlEnum("3")]
        JobNotOnStop = 3,
         [XmlEnum("4")]
        AdHoc = 4,
        // Values that only callers name.
        PaymentType = 5,
        BatchUnallocated = 6,
        /// <summary>
        /// MultiOrder is the same value, 6, as BatchUnallocated.
        /// </summary>
        MultiOrder = BatchUnallocated,
    }
}
