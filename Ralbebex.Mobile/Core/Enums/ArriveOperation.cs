/*
 * Numbers arrive operations; XmlEnum maps the three base members to the XML text "0" to "2", and
 * the aliases reuse those numbers.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// ARRIVE_OP
    /// </summary>
    public enum ArriveOperation
    {
        [XmlEnum("0")]
        NoAction,
        [XmlEnum("1")]
        CompleteJobs,
        OnlyDrops = CompleteJobs,
        Arrive = CompleteJobs,
        [XmlEnum("2")]
        CompleteStop,
        Auto = CompleteStop,
        // Values that only callers name.
        CompleteWithItems = 3,
        /// <summary>
        /// This member and CompleteWithItems have no XmlEnum.
        /// </summary>
        SetTimeClockStatus = 4,
    }
}
