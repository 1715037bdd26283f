/*
 * Describes one GPS reading that is written both as XML attributes and as JSON through Newtonsoft.
 * Numeric position, speed, direction and satellite count are value types, so XmlSerializer always
 * writes them and writes 0 when they are unset. Most optional readings are strings; JsonProperty
 * with NullValueHandling.Ignore drops each null one from the JSON, and XmlSerializer omits null
 * string attributes. Altitude is the single nullable value and reaches XML only through
 * AltitudeXml.
 */
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class GpsElement
    {
        /// <summary>
        /// Written through AltitudeXml, since XmlSerializer cannot write a nullable type as an
        /// attribute; an unknown altitude is left out.
        /// </summary>
        [XmlIgnore]
        public double? Altitude { get; set; }

        /// <summary>
        /// JsonIgnore keeps this string out of the JSON; there the nullable Altitude is written
        /// instead, as null when unknown.
        /// </summary>
        [XmlAttribute("Altitude")]
        [JsonIgnore]
        public string AltitudeXml
        {
            // XmlConvert gives culture-invariant text, so 12.5 becomes "12.5" whatever the device
            // locale is.
            get { return Altitude == null ? null : XmlConvert.ToString(Altitude.Value); }
            set { Altitude = string.IsNullOrEmpty(value) ? null : XmlConvert.ToDouble(value); }
        }

        [XmlAttribute("Latitude", DataType = "double")]
        public double Latitude { get; set; }

        [XmlAttribute("Longitude", DataType = "double")]
        public double Longitude { get; set; }

        [XmlAttribute]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string HDOP { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlAttribute]
        public string Ignition { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlAttribute]
        public string IgnitionValid { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlAttribute]
        public string CellAssist { get; set; }

        [XmlAttribute("NoOfSat", DataType = "int")]
        public int NoOfSat { get; set; }

        [XmlAttribute]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Odometer { get; set; }

        [XmlAttribute("Speed", DataType = "double")]
        public double Speed { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlAttribute]
        public string SatTStamp { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [XmlAttribute]
        public string VDOP { get; set; }

        [XmlAttribute("Direction", DataType = "double")]
        public double Direction { get; set; }

        [XmlAttribute]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Distance { get; set; }

        [XmlAttribute("FixQuality", DataType = "string")]
        public string FixQuality { get; set; }
    }
}
