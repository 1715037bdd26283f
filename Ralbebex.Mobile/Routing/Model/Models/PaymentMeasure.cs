/*
 * Describes an expected payment value read from XML, with a label, units, a manual-prompt flag and
 * optional bounds, and converts it into a Measure so it can be handled with other measures. The
 * bounds travel as string attributes because XmlSerializer cannot write nullable decimals as
 * attributes; a null bound is left out.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class PaymentMeasure
    {
        [XmlAttribute(DataType = "decimal")]
        public decimal ExpectedValue { get; set; }

        [XmlAttribute]
        public string Label { get; set; }

        [XmlAttribute(DataType = "boolean")]
        public bool ManualPrompt { get; set; }

        [XmlIgnore]
        public decimal? MinValue { get; set; }

        [XmlAttribute("MinValue")]
        public string MinValueStr
        {
            get
            {
                return MinValue?.ToString();
            }
            set
            {
                MinValue = GARVEVEX.Foundation.Core.Utils.StringUtil.ToNullableDecimal(value);
            }
        }

        [XmlIgnore]
        public decimal? MaxValue { get; set; }

        [XmlAttribute("MaxValue")]
        public string MaxValueStr
        {
            get
            {
                return MaxValue?.ToString();
            }
            set
            {
                MaxValue = GARVEVEX.Foundation.Core.Utils.StringUtil.ToNullableDecimal(value);
            }
        }

        [XmlAttribute]
        public string Units { get; set; }

        /// <summary>
        /// Label becomes MeasureName and ExpectedValue becomes PlannedValue; Key, the ids and
        /// ActualValue stay unset.
        /// </summary>
        public Measure ToMeasure()
        {
            return new Measure
            {
                MeasureName = Label,
                PlannedValue = ExpectedValue,
                ManualPrompt = ManualPrompt,
                MinValue = MinValue,
                MaxValue = MaxValue,
                Units = Units
            };
        }
    }
}
