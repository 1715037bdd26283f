/*
 * Navigation settings for a stop: whether hazardous material is carried to the next stop, its
 * type, and a pathing weight.
 */
using System;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Models;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class StopNavigationProperties : OwnedEntityBase, IComparable
    {
        #region helper properties
        [XmlIgnore]
        public bool IsCarryingHazMatToNextStop { get; set; }
        #endregion

        #region XmlAttributes

        // Ability prior to 4.4 was boolean, but XML is int
        [XmlAttribute]
        [Ignore]
        public string CarryingHazMatToNextStop
        {
            get { return IsCarryingHazMatToNextStop ? "1" : "0"; }
            // Accepts "1", or "true" in any letter case, as true; null, "0" and anything else give
            // false. The getter always writes "1" or "0". SQLite maps the bool, not this string.
            set { IsCarryingHazMatToNextStop = (value != null && (value == "1" || value.Equals("true", StringComparison.InvariantCultureIgnoreCase))); }
        }

        [XmlAttribute(DataType = "int")]
        public int TypeOfHazMat { get; set; }

        [XmlAttribute(DataType = "decimal")]
        public decimal PathingWeight { get; set; }
        #endregion
    }
}
