/*
 * Filters a context by a condition, testing each item of a non-string sequence, or the lone value
 * otherwise, and keeping items whose result is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Expressions
{
	/// <summary>This is a predicate expression.</summary>
	/// <seealso cref="T:Ralbebex.Mobile.Expressions.Expression" />
	public class PredicateExpression : Expression
	{
		/// <summary>Gets the condition.</summary>
		/// <value>The condition.</value>
		protected Expression Condition { get; }

		public PredicateExpression(Expression condition)
		{
			Condition = condition ?? throw new ArgumentNullException(nameof(condition));
		}

		public override object Evaluate(dynamic context)
		{
			object value = null;

			if (context != null) {
				dynamic results;
				// Strings are IEnumerable of chars, so they are excluded here and tested as one
				// whole value.
				if (!(context is string) && context is System.Collections.IEnumerable) {
					results = context;
				} else {
					var list = new List<object>();
					list.Add(context);
					results = list;
				}

				var enumerator = results.GetEnumerator();

				List<object> found = new List<object>();
				while(enumerator.MoveNext()) {
					var item = enumerator.Current;
					var result = Condition.Evaluate(item);
					if (result is bool) {
						var compare = (bool)result;
						if (compare) {
							found.Add(item);
						}
					}
				}

				// Matches are unwrapped by count: none gives null, one gives that item, e.g. two
				// of three gives a List of both.
				switch (found.Count) {
					case 0:
						value = null;
						break;
					case 1:
						value = found[0];
						break;
					default:
						value = found;
						break;
				}
			}

			return value;
		}

		public override string ToString()
		{
			return string.Format("Predicate({0})", Condition);
		}
	}
}
