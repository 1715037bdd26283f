/*
 * Evaluates an index sub-expression against the context, then reads the context's "Item" indexer
 * whose parameter type exactly matches the index's runtime type. When no such indexer exists, it
 * falls back to walking the context as a sequence and taking the item at that integer position. A
 * null context yields null.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Expressions
{
    public class IndexExpression
        : Expression
    {
        protected Expression Index { get; }

        public IndexExpression(Expression index)
        {
            Index = index ?? throw new ArgumentNullException(nameof(index));
        }

        /// <summary>
        /// The boxed type must be one of these integral types exactly, so a double or decimal index
        /// never reaches positional lookup.
        /// </summary>
        private bool IsInteger(dynamic value)
        {
            return value is char ||
                value is sbyte ||
                value is byte ||
                value is short ||
                value is ushort ||
                value is int ||
                value is uint ||
                value is long ||
                value is ulong;
        }

        /// <summary>
        /// Returns null for a non-integer index or a position past the end, so a failed lookup
        /// yields null rather than an exception.
        /// </summary>
        private dynamic GetEnumeratedValue(dynamic context, dynamic index)
        {
            dynamic result = null;

            if (IsInteger(index))
            {
                IEnumerable enumerable = context as IEnumerable;
                // Wrapping a non-enumerable context as a one-item list lets index 0 return the
                // context itself.
                if (!(context is IEnumerable))
                {
                    List<dynamic> list = new List<dynamic>();
                    list.Add(context);
                    enumerable = list;
                }
                int num = 0;
                foreach (dynamic item in enumerable)
                {
                    // Post-increment makes positions zero-based: index 2 matches the third item,
                    // and a negative index never matches.
                    if (num++ == index)
                    {
                        result = item;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The type match is exact, so an int index against a dictionary keyed by long finds no
        /// indexer and falls back to position, yielding a KeyValuePair.
        /// </summary>
        private dynamic GetValue(dynamic context, dynamic index, Func<dynamic> fallback)
        {
            var typeIndex = index.GetType();
            var typeContext = context.GetType();

            foreach (var property in typeContext.GetProperties())
            if (property.Name == "Item")
            {
                foreach (var param in property.GetIndexParameters())
                {
                    if (param.ParameterType == typeIndex)
                    {
                        return property.GetValue(context, new object[] { index });
                    }
                }
            }

            return fallback?.Invoke();
        }

        public override object Evaluate(dynamic context)
        {
            dynamic result = null;
            if (context != null)
            {
                dynamic index = Index.Evaluate(context);
                // The lambda delays the positional walk, so it runs only when no matching indexer
                // is found.
                Func<dynamic> fallback = () => GetEnumeratedValue(context, index);

                result = GetValue(context, index, fallback);
            }
            return result;
        }

        public override string ToString()
        {
            return $"AtIndex({Index})";
        }
    }
}
