/*
 * Negates the boolean result of a single wrapped expression evaluated against the caller's
 * context.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
	public class NotExpression : Expression
	{
		/// <summary>Gets the expression.</summary>
		/// <value>The expression.</value>
		protected Expression Expression { get; }

		public NotExpression(Expression expression)
		{
			Expression = expression ?? throw new ArgumentNullException(nameof(expression));
		}

		public override object Evaluate(object context)
		{
			var result = Expression.Evaluate(context);
			object value = null;
			// A non-bool or null result yields null instead of throwing, e.g. a string result
			// gives null.
			if (result is bool) {
				var compare = (bool)result;
				value = !compare;
			}
			return value;
		}

		public override string ToString()
		{
			return string.Format("Not({0})", Expression);
		}
	}
}
