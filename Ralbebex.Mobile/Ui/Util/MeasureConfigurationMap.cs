/*
 * Indexes the route's measure configuration items by MeasureId, so screens can look up an item or
 * its display name by id.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Ui.Util
{
    public class MeasureConfigurationMap: Dictionary<string, MeasureConfigurationItem>
    {
        public MeasureConfigurationMap(IRoute route)
        {
            if (route.HasMeasureConfiguration)
            {
                foreach (MeasureConfigurationItem configItem in route.MeasureConfiguration.MeasureConfigurationItems)
                {
                    // Dictionary.Add throws if two items share a MeasureId, or if an id is null.
                    Add(configItem.MeasureId, configItem);
                }
            }
        }

        public MeasureConfigurationItem GetMeasureConfig(string measureId)
        {
            // An unknown id gives null instead of the indexer's KeyNotFoundException.
            if (!ContainsKey(measureId)) return null;

            return this[measureId];
        }

        public string GetName(string measureId)
        {
            var measureConfig = GetMeasureConfig(measureId);
            
            if (measureConfig == null) return null;

            return (measureConfig.Name);
        }
    }
}
