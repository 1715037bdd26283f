/*
 * Numbers miss options; "0" to "3" are serialized through XmlEnum, and AllowMissStop and
 * AllowMissJob read StopOnly, JobOnly and StopAndJob.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// MISS_OPTION
    /// </summary>
    public enum MissOption
    {
        [XmlEnum("0")]
        None,
        [XmlEnum("1")]
        StopOnly,
        [XmlEnum("2")]
        JobOnly,
        StopLevel = JobOnly,
        [XmlEnum("3")]
        StopAndJob,
        BothLevels = StopAndJob,
        // Values that only callers name.
        RemoveFromRoute = 4,
        FlagForLater = 5,
        ShowMenu = 6,
        ShowButton = 7,
    }
}
