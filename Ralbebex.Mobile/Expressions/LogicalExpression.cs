/*
 * Combines two sub-expressions with a logical operator, evaluating both against the same context
 * before comparing them, so neither side is skipped.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
	public class LogicalExpression : CompoundExpression
	{
		/// <summary>Gets the logical operator.</summary>
		/// <value>The logical operator.</value>
		protected LogicalOperator Criteria { get; }

		public LogicalExpression(LogicalOperator criteria, Expression first, Expression second)
			: base(first, second)
		{
			Criteria = criteria;
		}

		public override object Evaluate(object context)
		{
			var result = First.Evaluate(context);
			var otherResult = Second.Evaluate(context);
			object value = null;
			// Any result that is not a bool on either side, including null, yields null rather
			// than an error; the operator is only checked once both sides are bool.
			if (result is bool) {
				var compare = (bool)result;
				if (otherResult is bool) {
					var otherCompare = (bool)otherResult;
					switch (Criteria) {
						case LogicalOperator.And:
							value = compare && otherCompare;
							break;
						case LogicalOperator.Or:
							value = compare || otherCompare;
							break;
						default:
							throw new NotSupportedException(string.Format("The '{0}' logical operator is not supported.", Criteria));
					}
				}
			}
			return value;
		}

		public override string ToString()
		{
			return string.Format("{0}({1}, {2})", Criteria, First, Second);
		}
	}
}
