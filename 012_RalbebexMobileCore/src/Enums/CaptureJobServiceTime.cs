using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// CAPTURE_SVC_TIME
    /// </summary>
    public enum CaptureJobServiceTime
    {
        /// <summary>
        /// XmlEnum digits define the serialized values; keep them stable.
        /// </summary>
        [XmlEnum("0")]
        Disabled,
        [XmlEnum("1")]
        Enabled,
        [XmlEnum("2")]
        EnabledWithBegin,
        [XmlEnum("3")]
        BeginAllJobs
    }
}   
