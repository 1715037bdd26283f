using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums.Payments
{
    /// <summary>
    /// Neither (0) is the default value, so an unset field reads as neither credit nor debit rather
    /// than failing.
    /// </summary>
    public enum PaymentCreditType
    {
        /// <summary>
        /// Not a Credit or Debit
        /// </summary>
        [XmlEnum("0")]
        Neither = 0,
        None = Neither,
        NoCredit = Neither,
        /// <summary>
        /// Credits Payment Check
        /// </summary>
        [XmlEnum("1")]
        Credit = 1,
        /// <summary>
        /// Debits Payment Check
        /// </summary>
        [XmlEnum("2")]
        Debit = 2,
        Charge = Debit,
    }
}
