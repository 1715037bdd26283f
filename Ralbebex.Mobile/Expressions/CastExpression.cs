/*
 * Evaluates an inner expression, turns its result into text and parses that text as a decimal,
 * double or int using the stored culture.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Globalization;

namespace Ralbebex.Mobile.Expressions
{
    public class CastExpression : Expression
    {
        protected CastType Type { get; }
        protected CultureInfo Culture { get; }
        protected Expression Value { get; }

        public CastExpression(CastType type, CultureInfo culture, Expression value)
        {
            Type = type;
            Culture = culture ?? throw new ArgumentNullException("culture");
            Value = value ?? throw new ArgumentNullException("value");
        }

        public override object Evaluate(dynamic context)
        {
            dynamic value = this.Value.Evaluate(context);
            dynamic result = null;
            // A null value, or a cast type not handled below, yields null instead of a number.
            if (value != null)
            {
                String s = value.ToString();

                switch (Type)
                {
                    case CastType.Decimal:
                        // Parsing accepts any number style and does not throw: text that cannot be
                        // parsed becomes zero, and under a culture with a comma decimal separator
                        // "1,5" reads as 1.5.
                        result = NumberUtil.ParseDecimal(s, NumberStyles.Any, Culture);
                        break;

                    case CastType.Double:
                        result = NumberUtil.ParseDouble(s, NumberStyles.Any, Culture);
                        break;

                    case CastType.Int:
                        result = NumberUtil.ParseInt(s, NumberStyles.Any, Culture);
                        break;
                }
            }

            return result;
        }
    }
}
