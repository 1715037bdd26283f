/*
 * Maps the stop, job and item completion levels, each with several alias names, to the XmlEnum
 * digits 0 to 2, and pins the values 3 to 7 for callers.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// COMPLETE_OP
    /// </summary>
    public enum CompleteOperation
    {
        /// <summary>
        /// Serialized values are the XmlEnum digits shown.
        /// </summary>
        [XmlEnum("0")]
        CompleteStop,
        STOP = CompleteStop,
        Stop = CompleteStop,
        UsingStop = CompleteStop,
        StopLevel = CompleteStop,
        /// <summary>
        /// Each alias equals its target, so NothingToComplete and Departure compare equal to
        /// CompleteStop. One switch cannot list two of these names as separate cases.
        /// </summary>
        NothingToComplete = CompleteStop,
        Departure = CompleteStop,
        [XmlEnum("1")]
        CompleteJob,
        JOB = CompleteJob,
        UsingJob = CompleteJob,
        JobLevel = CompleteJob,
        ManagingJobs = CompleteJob,
        [XmlEnum("2")]
        CompleteItem,
        ITEM = CompleteItem,
        Item = CompleteItem,
        UsingItem = CompleteItem,
        ItemsScreen = CompleteItem,
        ManagingItems = CompleteItem,
        // Values that only callers name.
        OptionsScreen = 3,
        AnyTime = 4,
        Non2020 = 5,
        Store = 6,
        EnrouteState = 7,
    }
}
