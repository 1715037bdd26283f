/*
 * Wraps a routing Measure for a menu, exposing its name and value as strings. The two constants
 * hold these property names for binding by name. Tag must be set before either property is read.
 * An empty name becomes an empty string, and the value is the actual value when present, otherwise
 * the planned value.
 */
using System;

namespace Ralbebex.Mobile.Ui.Models
{
    public class MeasureMenuItem
    {
        public const string NamePropertyValue = "MeasureName";
        public const string ValuePropertyValue = "MeasureValue";

        public Ralbebex.Mobile.Routing.Model.Models.Measure Tag { get; set; }

        public string MeasureName
        {
            get
            {
                if (string.IsNullOrEmpty(Tag.MeasureName))
                {
                    return String.Empty;
                }

                return Tag.MeasureName;
            }
        }

        public string MeasureValue
        {
            get
            {
                if (!Tag.ActualValue.HasValue)
                {
                    return Tag.PlannedValue.ToString();
                }

                return Tag.ActualValue.Value.ToString();
            }
        }
    }
}
