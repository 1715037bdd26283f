/*
 * Holds a vehicle's navigation constraints as XML attributes: a hazardous-material flag, an
 * integer vehicle type, and a decimal weight, height, length and width.
 */
using GARVEVEX.Foundation.Core.Models;
using System;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class RouteNavigationProperties : OwnedEntityBase
    {
        //<Prop  HazMat="1"  VehType="1"  Weight="5"  Height="1"  Length="2"  Width="3" />


        [XmlIgnore]
        public bool HasHazMat { get; set; }

        /// <summary>
        /// HazMat is only the XML form of HasHazMat and is not a table column, so HasHazMat carries
        /// the value.
        /// </summary>
        [XmlAttribute]
        [Ignore]
        public string HazMat
        {
            get 
            {
                if (HasHazMat)
                    return "1";
                else
                    return "0";
            }
            set
            {
                // Null, or any text other than "1" or a case-insensitive "true", clears the flag.
                // For example, "TRUE" sets it and "yes" clears it. The getter always writes "1" or
                // "0".
                HasHazMat = (value != null) && ((value == "1") ||  value.Equals("true", StringComparison.InvariantCultureIgnoreCase));
            }
        }

        [XmlAttribute(DataType = "int")]
        public int VehicleType { get; set; }

        [XmlAttribute(DataType = "decimal")]
        public decimal Weight { get; set; }

        [XmlAttribute(DataType = "decimal")]
        public decimal Height { get; set; }

        [XmlAttribute(DataType = "decimal")]
        public decimal Length { get; set; }

        [XmlAttribute(DataType = "decimal")]
        public decimal Width { get; set; }
    }
}
