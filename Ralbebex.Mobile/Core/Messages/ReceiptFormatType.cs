/*
 * Numbers receipt kinds, and XmlEnum makes values 0 to 4 appear as numeric text in XML.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Messages
{
    public enum ReceiptFormatType
    {
        [XmlEnum("0")]
        None = 0,
        [XmlEnum("1")]
        Stop = 1,
        /// <summary>
        /// STOP and SERVICE equal Stop (1), so all three compare equal and a switch cannot list
        /// them as separate cases.
        /// </summary>
        STOP = Stop,
        SERVICE = Stop,

        [XmlEnum("2")]
        Workflow = 2,

        [XmlEnum("3")]
        MidDayReconcile = 3,
        PICKUP = MidDayReconcile,

        [XmlEnum("4")]
        EndDayReconcile = 4,
        FINAL_PAYMENTS = EndDayReconcile,
        PAYMENT_RECONCILE = EndDayReconcile,
        // Values that only callers name.
        PAYMENT_RECONCILE_BYTE = 5,
        /// <summary>
        /// Like PAYMENT_RECONCILE_BYTE (5), these carry no XmlEnum, so XmlSerializer writes them by
        /// member name, for example Bill rather than 6.
        /// </summary>
        Bill = 6,
        Print = 7,
        Invoice = 8,
    }
}
