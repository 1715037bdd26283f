/*
 * Starts at 1, so the default value 0 has no named member; UseRalbebex is 2, and four aliases
 * share that value.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    ///  GLYMPSE_ETA
    /// </summary>
    public enum GlympseETAType
    {
        [XmlEnum("1")]
        UseGlympse = 1,
        [XmlEnum("2")]
        UseRalbebex,
        Off = UseRalbebex,
        Driving = UseRalbebex,
        Recalculate = UseRalbebex,
        Individual = UseRalbebex,
    }
}
