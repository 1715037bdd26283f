using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums.Payments
{
    /// <summary>
    /// Numbering starts at 1, so default(PaymentForType) is 0. That value has no member and cannot
    /// be serialized.
    /// </summary>
    public enum PaymentForType
    {
        /// <summary>
        /// Payment for the Entire Stop.
        /// </summary>
        [XmlEnum("1")]
        EntireStop = 1,
        Stop = EntireStop,
        /// <summary>
        /// Payment for the Job on a Stop.
        /// </summary>
        [XmlEnum("2")]
        JobOnStop = 2,
        OneJob = JobOnStop,
        Job = JobOnStop,
        /// <summary>
        /// Payment for a Job not on a Stop.
        /// </summary>
        [XmlEnum("3")]
        JobNotOnStop = 3,
        Order = JobNotOnStop,
        AdHoc = JobNotOnStop,
        Customer = JobNotOnStop,
        PaymentType = EntireStop,
    }
}
