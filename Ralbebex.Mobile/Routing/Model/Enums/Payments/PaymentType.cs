using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums.Payments
{
    /// <summary>
    /// Cash and Check are implicitly 1 and 2. Codes 3 and 4 have no member, and Credit and
    /// CreditMemo are pinned to 5 and 6. An incoming 3 or 4 fails deserialization.
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// Something is being transacted (Cash or Pay Transaction)
        /// </summary>
        [XmlEnum("0")]
        None = 0,
        Unknown = None,
        Undefined = None,
        /// <summary>
        /// Cash Payment
        /// </summary>
        [XmlEnum("1")]
        Cash,
        /// <summary>
        /// Check Payment
        /// </summary>
        [XmlEnum("2")]
        Check,
        /// <summary>
        /// Credit Card Transaction
        /// </summary>
        [XmlEnum("5")]
        Credit = 5,
        CreditCard = Credit,
        /// <summary>
        /// Credit Memo Transaction
        /// </summary>
        [XmlEnum("6")]
        CreditMemo = 6,
        PaymentMemo = CreditMemo,
        Charge = CreditMemo,
        // Values that only callers name.
        AdHoc = 8,
        Delivery = 9,
        ManualEntry = 10,
    }
}
