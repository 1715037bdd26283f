/*
 * Numbers where a delay applies; RouteDelayEnabled counts both Route (1) and Both (3) as a route
 * delay.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// DELAY
    /// </summary>
    public enum DelayMode
    {
        [XmlEnum("0")]
        None,

        [XmlEnum("1")]
        Route,
        Before_It_Starts = Route,

        [XmlEnum("2")]
        Stop,
        Upon_Arrival = Stop,

        [XmlEnum("3")]
        Both,
        Delay = Both,
    }
}
