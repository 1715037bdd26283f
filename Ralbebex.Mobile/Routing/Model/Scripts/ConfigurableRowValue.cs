/*
 * A display row holds up to two label-value pairs, with flags telling whether either side has
 * content. The list builds each row by passing a row definition string and a route entity to its
 * PropertyExtractor.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    public class ConfigurableRowValue
    {
        public string LeftLabel { get; set; } = string.Empty;
        public string LeftValue { get; set; } = string.Empty;
        public string RightLabel { get; set; } = string.Empty;
        public string RightValue { get; set; } = string.Empty;
        public bool IsTimeSpan { get; set; } = false;

        /// <summary>
        /// A side counts as present when either its label or its value is non-empty.
        /// </summary>
        public bool HasAnyData { get { return HasLeftData || HasRightData; } }
        public bool HasLeftData { get { return !string.IsNullOrEmpty(LeftLabel) || !string.IsNullOrEmpty(LeftValue); } }
        public bool HasRightData { get { return !string.IsNullOrEmpty(RightLabel) || !string.IsNullOrEmpty(RightValue); } }
    }

    public class ConfigurableRowValueList: List<ConfigurableRowValue>
    {
        private PropertyExtractor Extractor { get; set; }

        public ConfigurableRowValueList(PropertyExtractor extractor)
        {
            Extractor = extractor;
        }

        /// <summary>
        /// Null or empty row definitions are skipped, so an unset optional row adds nothing.
        /// </summary>
        public void Add(string optionalRow, object routeEntity)
        {
            if (!string.IsNullOrEmpty(optionalRow))
            {
                Add(Extractor.GetConfigurableValue(optionalRow, routeEntity));
            }
        }
    }
}
