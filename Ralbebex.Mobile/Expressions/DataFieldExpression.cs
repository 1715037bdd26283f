/*
 * Evaluates a data field against a context by reading a named property through reflection and
 * passing the result through the field's filters. Evaluate calls GetValue, which resolves the
 * PropertyInfo once, stores it on the field, and reads it from the context or from each item of a
 * context collection. Results are normalized by size: none gives null, one is unwrapped, several
 * stay a collection. Strings count as single values, not character sequences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Ralbebex.Mobile.Expressions
{
    public class DataFieldExpression : Expression
    {
        public DataField Field { get; }

        public DataFieldExpression(DataField field)
        {
            Field = field ?? throw new ArgumentNullException(nameof(field));
        }

        /// <summary>
        /// For a collection context the property is looked up on the first item's type; the result
        /// is stored on the field, and a null result leaves the lookup to run again next call.
        /// </summary>
        private static PropertyInfo GetPropertyInfo(object context, DataField field)
        {
            var pi = field.Property;

            if (pi == null)
            {
                if (context is IEnumerable collection && !(context is string))
                {
                    var item = GetFirstOrDefault(collection);
                    pi = item == null ? null : item.GetType().GetProperty(field.Name);
                }
                else
                {
                    pi = context?.GetType().GetProperty(field.Name);
                }

                field.Property = pi;
            }

            return pi;
        }

        /// <summary>
        /// Filters run in their listed order, each receiving the previous one's output.
        /// </summary>
        private static object GetPropertyValue(object context, DataField field)
        {
            context = field.Property.GetValue(context);

            foreach (var f in field.Filters)
            {
                context = f.Evaluate(context);
            }

            return context;
        }

        protected static object GetValue(object context, DataField field)
        {
            object value = null;

            if (context != null)
            {
                var pi = GetPropertyInfo(context, field);

                if (pi != null)
                {
                    // Null items and null values are skipped and nested collections are flattened
                    // one level: items whose Tags are [a, b] and [c] give [a, b, c].
                    if (context is IEnumerable collection && !(context is string))
                    {
                        var col = new List<object>();

                        foreach (var item in collection)
                        {
                            var val = item == null ? null : GetPropertyValue(item, field);

                            if (val != null)
                            {
                                if (val is IEnumerable sousCol && !(val is string))
                                {
                                    foreach (var itemSousCol in sousCol)
                                    {
                                        col.Add(itemSousCol);
                                    }
                                }
                                else
                                {
                                    col.Add(val);
                                }
                            }
                        }

                        // Zero values give null, one gives the value itself, more give the list.
                        value = col.Count > 0 ? (col.Count > 1 ? col as object : col[0]) : null;
                    }
                    else
                    {
                        value = GetPropertyValue(context, field);

                        // With several items the original collection is returned, not a copy.
                        if (value is IEnumerable items && !(value is string))
                        {
                            var count = GetCount(items);

                            value = count > 0
                                ? (count > 1 ? value : GetFirstOrDefault(items))
                                : null;
                        }
                    }
                }
            }

            return value;
        }

        public override object Evaluate(object context)
        {
            return GetValue(context, Field);
        }

        public override string ToString()
        {
            return string.Format("Field({0})", Field);
        }
    }
}
