/*
 * Numbers the service-time capture settings. Four members carry XmlEnum values "0" to "3", and
 * several aliases share each of those numbers. Values 4 to 9 are numbered explicitly without
 * XmlEnum.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// CAPTURE_SVC_TIME
    /// </summary>
    public enum CaptureJobServiceTime
    {
        [XmlEnum("0")]
        Disabled,
        None = Disabled,
        Never = Disabled,
        [XmlEnum("1")]
        Enabled,
        OnCompleteJob = Enabled,
        [XmlEnum("2")]
        EnabledWithBegin,
        RequiredOnItemMarkedFinished = EnabledWithBegin,
        WhenFirstStopCompletedOrExceptioned = EnabledWithBegin,
        [XmlEnum("3")]
        BeginAllJobs,
        RequiredOnJobDone = BeginAllJobs,
        WhenFirstItemCompletedOrExceptioned = BeginAllJobs,
        // Values that only callers name.
        Mandatory = 4,
        /// <summary>
        /// These explicit values start above 3, so none of them equals a serialized member or
        /// alias.
        /// </summary>
        MandatoryWithPrompt = 5,
        OnStatus = 6,
        Depart = 7,
        AtDestination = 8,
        Capture_Transaction_Start_Finish_Time = 9,
    }
}   
