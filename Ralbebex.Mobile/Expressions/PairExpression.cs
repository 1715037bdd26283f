/*
 * Evaluates two expressions against one context and packs both results, in order, into a Tuple.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
	public class PairExpression : CompoundExpression
	{
		public PairExpression(Expression first, Expression second)
			: base(first, second)
		{
		}

		public override object Evaluate(dynamic context)
		{
			// Null results are kept as tuple items.
			return Tuple.Create(First.Evaluate(context), Second.Evaluate(context));
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}", First, Second);
		}
	}
}
