/*
 * Turns the stored field-data values of a routing entity into a tree of receipt fields.
 * LoadFieldDataValuesForEntity splits the values into top-level values, which have an empty
 * ValueId, and child values, grouped under the ValueId that names their parent value's Id.
 * BuildValueTree groups values by FieldId, and ConvertAndConsolidateValues converts each group
 * through converterMap. Where a converted value has children, it is wrapped in a parent node whose
 * Children come from a recursive BuildValueTree call. The converted result is written by
 * reflection onto the ReceiptFieldDataField property that converterMap names for the field type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Receipts;

namespace Ralbebex.Mobile.Routing.Services
{
    public class ReceiptFieldDataLoadingService : IFieldDataLoadingService
    {
        /// <summary>
        /// Maps a parent value's Id to the child values whose ValueId points at it.
        /// </summary>
        private class SubValueMap : Dictionary<string, List<IFieldDataValueWithType>> { }

        /// <summary>
        /// Keys are lower-cased field types. Each entry pairs a converter with the base name of the
        /// ReceiptFieldDataField property that receives the result. The plural property is that
        /// name plus "s", so "numeric" writes Double for one value and Doubles for several. A field
        /// type missing from this map is dropped from the tree.
        /// </summary>
        private Dictionary<string, (ValueConverter, string)> converterMap = new Dictionary<string, (ValueConverter, string)>
        {
            {"signature", (ConvertImage, "Image") },
            {"combo", (ConvertComboBoxPairs, "ComboBoxPair") },
            {"yesno", (ConvertYesNo, "Boolean") },
            {"numeric", (ConvertNumber, "Double") },
            {"decimal", (ConvertNumber, "Double") },
            {"datetime", (ConvertDateTime, "DateTime") },
            {"text", (ConvertString, "String") },
            {"memo", (ConvertString, "String") },
            {"scan", (ConvertString, "String") },
            {"complexlistcontrol", (ConvertString, "String") }
        };

        public IEnumerable<object> LoadFieldDataValuesForEntity(RoutingEntity entity)
        {
            // Returns null rather than an empty sequence when the owner has no stored values.
            var values = Resolver.Resolve<IFieldDataSqlService>().GetFieldDataValuesByOwner(entity.Id);
            if (!values.Any()) return null;

            var remainingValues = new List<IFieldDataValueWithType>();
            var subValues = new SubValueMap();
            // For example, value A (Id "1", empty ValueId) and value B (ValueId "1") give
            // remainingValues [A] and subValues["1"] = [B], so B later appears as a child of A.
            foreach (var v in values)
            {
                if (string.IsNullOrEmpty(v.ValueId)) remainingValues.Add(v);
                else
                {
                    if (!subValues.ContainsKey(v.ValueId)) subValues[v.ValueId] = new List<IFieldDataValueWithType>();
                    subValues[v.ValueId].Add(v);
                }
            }

            return BuildValueTree(remainingValues, subValues, entity.Id);
        }

        private delegate object ValueConverter(IFieldDataValueWithType value);

        /**
         * The following converters are used to convert the wrapper type (IFieldDataValueWithType) into a simple .net type.
         */
        private static object ConvertImage(IFieldDataValueWithType value)
        {
            // The stored value is used as the key for loading the image row, and the bytes are
            // returned as a base64 data URI.
            var imageValue = Resolver.Resolve<IFieldDataSqlService>().GetFieldDataImage(value.Value);
            return "data:image/jpg;base64," + Convert.ToBase64String(imageValue.Image);
        }

        private static object ConvertComboBoxPairs(IFieldDataValueWithType value)
        {
            return new ReceiptComboBoxValue
            {
                Key = value.Label,
                Value = value.Value,
                ExtraValues = value.ExtValues
            };
        }

        private static object ConvertYesNo(IFieldDataValueWithType value)
        {
            return value.Value.ToBool(false);
        }
        
        private static object ConvertNumber(IFieldDataValueWithType value)
        {
            try
            {
                // If parsing fails, the result is NaN instead of an exception, so one bad entry
                // does not stop the whole field from loading.
                return double.Parse(value.Value);
            }
            catch { return double.NaN; }
        }

        private static object ConvertDateTime(IFieldDataValueWithType value)
        {
            // An unparseable date falls back to the current local time.
            return DateTime.TryParse(value.Value, out var result) ? result : DateTime.Now;
        }

        private static object ConvertString(IFieldDataValueWithType value)
        {
            return (string)value.Value;
        }


        private ReceiptFieldDataField ConvertAndConsolidateValues(IEnumerable<IFieldDataValueWithType> values, SubValueMap subValues, string entityId)
        {
            if (!values.Any()) return null;

            // The first value of the group decides the field type, key, id and name for the whole
            // group, which all share one FieldId.
            var fieldType = values.First().FieldType.ToLower();
            if (!converterMap.ContainsKey(fieldType)) return null;

            var (valueConverterFunc, propertyName) = converterMap[fieldType];

            var rrField = new ReceiptFieldDataField
            {
                Key = values.First().FieldName,
                Id = values.First().FieldId,
                Name = values.First().FieldName
            };

            IEnumerable<object> convertedValues = values.Where(v => v != null).Select(v =>
            {
                var converted = valueConverterFunc(v);
                // A value whose own Id appears as a ValueId in subValues becomes a parent node,
                // and its children are built recursively from that map.
                if (subValues.ContainsKey(v.Id))
                {
                    // insert subvalues for this value
                    return new ReceiptParentFieldDataValue()
                    {
                        Value = converted,
                        Children = BuildValueTree(subValues[v.Id],subValues, entityId),
                        Name = v.FieldName
                    };
                }

                return converted;
            });

            // Need to do some funny polymorphism stuff with setting the property if there are multiple items in the array. The model classes
            // only support either the child-class has a child property of type List<object> or the property is not a list.
            // The below block takes care of determining which property we're modifying
            var singleValue = convertedValues.Only();
            // When Only() gives a non-null value, the singular property is set. Otherwise any
            // remaining values go to the plural property, which receives the deferred sequence
            // itself. If there are no values, neither property is set.
            if (singleValue != null) rrField.GetType().GetProperty(propertyName).SetValue(rrField, singleValue);
            else if (convertedValues.Any()) rrField.GetType().GetProperty(propertyName + "s").SetValue(rrField, convertedValues);
            return rrField;
        }

        private IEnumerable<ReceiptFieldDataField> BuildValueTree(IEnumerable<IFieldDataValueWithType> values, SubValueMap subValues, string entityId)
        {
            // Groups for which ConvertAndConsolidateValues returns null, such as those with an
            // unmapped field type, are filtered out.
            return from t in values.GroupBy(t => t.FieldId)
                   select ConvertAndConsolidateValues(t, subValues,entityId) into f
                   where f != null
                   select f;
        }
    }
}
