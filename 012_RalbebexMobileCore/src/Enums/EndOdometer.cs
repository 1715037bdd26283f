using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// END_ODOM
    /// </summary>
    public enum EndOdometer
    {
        /// <summary>
        /// XmlEnum digits define the config values; keep them unchanged when editing members.
        /// </summary>
        [XmlEnum("0")]
        Disabled,

        [XmlEnum("1")]
        EndTrip,

        [XmlEnum("2")]
        ArriveFinalDepo,

        [XmlEnum("3")]
        CompleteFinalDepo
    }
}
