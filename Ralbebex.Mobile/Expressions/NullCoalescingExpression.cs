/*
 * Returns the first expression's result, or the second's when the first is null.
 */
namespace Ralbebex.Mobile.Expressions
{
	public class NullCoalescingExpression : CompoundExpression
	{
		public NullCoalescingExpression(Expression first, Expression second)
			: base(first, second)
		{
		}

		public override object Evaluate(object context) {
			var result = First.Evaluate(context);
			// Second is evaluated only here; false or empty results from First are kept.
			if (result == null) {
				result = Second.Evaluate(context);
			}
			return result;
		}

		public override string ToString()
		{
			return string.Format("NullCoalescing({0}, {1})", First, Second);
		}
	}
}
