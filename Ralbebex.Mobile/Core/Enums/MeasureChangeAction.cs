/*
 * Numbers measure change actions: Complete (1) has three aliases and Exception (2) has one, while
 * Update is 3 and has no XmlEnum.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// MEASURE_CHG_ACTION
    /// </summary>
    public enum MeasureChangeAction
    {
        [XmlEnum("0")]
        None,
        [XmlEnum("1")]
        Complete,
        On = Complete,
        Finish = Complete,
        Completed = Complete,
        [XmlEnum("2")]
        Exception,
        Short = Exception,
        // Values that only callers name.
        Update = 3,
    }
}
