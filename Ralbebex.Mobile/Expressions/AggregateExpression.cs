using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ralbebex.Mobile.Expressions
{
    /// <summary>
    /// Represents an aggregate.
    /// </summary>
    public class AggregateExpression : Expression
    {
        /// <summary>
        /// Gets the aggregate.
        /// </summary>
        protected AggregateOperator Aggregate { get; }

        /// <summary>
        /// Gets the expression.
        /// </summary>
        protected Expression Expression { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateExpression"/> class.
        /// </summary>
        /// <param name="aggregate">The aggregate.</param>
        /// <param name="expression">The expression.</param>
        public AggregateExpression(AggregateOperator aggregate, Expression expression)
        {
            // The operator is not validated here; an unsupported value surfaces only during
            // Evaluate.
            Aggregate = aggregate;

            if (expression == null)
                throw new ArgumentNullException("expression");

            this.Expression = expression;
        }

        /// <summary>
        /// Converts the specified values in to a sum.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The value or <see langword="null"/>.</returns>
        protected object Sum(IEnumerable values)
        {
            IEnumerator e = values.GetEnumerator();
            if (e.MoveNext())
            {
                // The first element seeds the sum, so no zero of a particular type is needed and
                // the result keeps the element type; adding is resolved at run time, so mixed or
                // non-numeric elements may throw.
                dynamic current = (dynamic)e.Current;
                dynamic sum = current;

                while (e.MoveNext())
                {
                    current = e.Current;
                    sum += current;
                }

                return sum;
            }

            return null;
        }

        /// <summary>
        /// Converts the specified values in to an average.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The value or <see langword="null"/>.</returns>
        protected object Average(IEnumerable values)
        {
            // Values are enumerated twice, once for the sum and once for the count, so the source
            // must be re-enumerable. The division is dynamic, so integer values give integer
            // division: 1, 2 and 4 average to 7 / 3 = 2.
            dynamic sum = Sum(values);
            if (sum != null)
                return sum / Ralbebex.Mobile.Expressions.Expression.GetCount(values);

            return null;
        }

        /// <summary>
        /// Converts the specified values in to a typical value.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="order">The sort order to use.</param>
        /// <returns>The value or <see langword="null"/>.</returns>
        protected object Find(IEnumerable values, Func<int, bool> order)
        {
            dynamic value = null;

            IEnumerator e = values.GetEnumerator();
            if (e.MoveNext())
            {
                value = e.Current;

                while (e.MoveNext())
                {
                    dynamic current = e.Current;

                    // A null best is replaced by the next element, and null candidates are
                    // skipped, so nulls only survive when every element is null.
                    if (value == null)
                    {
                        value = current;
                        continue;
                    }
                    else if (current != null)
                    {
                        if (order(ValueComparator.Compare(value, current)))
                            value = current;

                        continue;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Converts the specified values in to a comma-separated list.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The value or <see langword="null"/>.</returns>
        protected string Comma(IEnumerable values)
        {
            StringBuilder sb = new StringBuilder();

            IEnumerator e = values.GetEnumerator();
            if (e.MoveNext())
            {
                // A null element is appended as nothing, so values A, null, B give "A, , B".
                sb.Append(e.Current);

                while (e.MoveNext())
                {
                    sb.Append(", ");
                    sb.Append(e.Current);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Evaluates the expression.
        /// </summary>
        /// <param name="context">The context to use.</param>
        /// <returns>
        /// The <see cref="object"/> or <see langword="null"/>.
        /// </returns>
        public override object Evaluate(object context)
        {
            // The context is passed as dynamic, so overload resolution on the inner expression
            // happens at run time against the context's actual type.
            dynamic value = Expression.Evaluate((dynamic)context);

            if (value != null)
            {
                IEnumerable values;

                // A string is IEnumerable of chars, so it is wrapped as one value rather than
                // aggregated character by character; any other non-enumerable is wrapped the same
                // way.
                if (value is string || !(value is IEnumerable))
                {
                    List<dynamic> list = new List<dynamic>();
                    list.Add(value);
                    values = list;
                }
                else
                {
                    values = value;
                }

                // A list with no elements yields null for every operator, so Sum, Average, Min,
                // Max, Comma and Single never see an empty sequence here.
                if (Ralbebex.Mobile.Expressions.Expression.GetCount(values) > 0)
                {
                    switch (Aggregate)
                    {
                        case AggregateOperator.Count:
                            value = Ralbebex.Mobile.Expressions.Expression.GetCount(values);
                            break;
                        case AggregateOperator.Sum:
                            value = Sum(values);
                            break;
                        case AggregateOperator.Average:
                            value = Average(values);
                            break;
                        case AggregateOperator.Min:
                            // The order lambda receives Compare(current best, candidate); for Min,
                            // a positive result means the candidate is smaller and replaces the
                            // best.
                            value = Find(values, (order) => order > 0);
                            break;
                        case AggregateOperator.Max:
                            // For Max, a negative result means the candidate is larger and
                            // replaces the best.
                            value = Find(values, (order) => order < 0);
                            break;
                        case AggregateOperator.Comma:
                            value = Comma(values);
                            break;
                        case AggregateOperator.Single:
                            // Single yields the element only when there is exactly one; two or
                            // more give null rather than an error.
                            value = (Ralbebex.Mobile.Expressions.Expression.GetCount(values) == 1 ? Ralbebex.Mobile.Expressions.Expression.GetFirstOrDefault(values) : null);
                            break;
                        default:
                            // An operator value not listed above raises this error only when the
                            // input is non-empty; empty input returns null first.
                            throw new NotSupportedException(string.Format("The '{0}' aggregate operator is not supported.", Aggregate));
                    }
                }
                else
                {
                    value = null;
                }
            }

            return value;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0}({1})", Aggregate, Expression);
        }
    }
}
