/*
 * Numbers when an end odometer reading is requested, serialized as "0" to "3", with one upper-case
 * alias sharing each value.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// END_ODOM
    /// </summary>
    public enum EndOdometer
    {
        [XmlEnum("0")]
        Disabled,
        NEVER_REQUEST = Disabled,

        [XmlEnum("1")]
        EndTrip,
        ON_COMPLETE_ROUTE = EndTrip,

        [XmlEnum("2")]
        ArriveFinalDepo,
        ON_ARRIVE_DEPOT = ArriveFinalDepo,

        [XmlEnum("3")]
        CompleteFinalDepo,
        ON_COMPLETE_LAST_STOP = CompleteFinalDepo,
    }
}
