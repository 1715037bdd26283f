using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums.Payments
{
    /// <summary>
    /// There is no member for 0. An unset field (default 0) has no name and no XmlEnum mapping, so
    /// XmlSerializer cannot write it.
    /// </summary>
    public enum PaymentAdjustmentType
    {
        /// <summary>
        /// Transaction Allowance
        /// </summary>
        [XmlEnum("1")]
        Allowance = 1,
        /// <summary>
        /// Transaction Charge
        /// </summary>
        [XmlEnum("2")]
        Charge = 2,
        /// <summary>
        /// Transaction Tax
        /// </summary>
        [XmlEnum("3")]
        Tax = 3
    }
}
