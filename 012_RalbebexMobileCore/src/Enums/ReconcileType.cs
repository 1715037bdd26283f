using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// Int values and XmlEnum digits are pinned explicitly and match.
    /// </summary>
    public enum ReconcileType
    {
        [XmlEnum("0")]
		None = 0,
        [XmlEnum("1")]
		Arrive = 1,
        [XmlEnum("2")]
		Depart = 2,
        [XmlEnum("3")]
		Undefined = 3
    }
}
