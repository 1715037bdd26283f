/*
 * Yields the zero-based position of an enumerable context's last item, as GetCount minus one, or 0
 * for any non-enumerable context.
 */
using System.Collections.Generic;
using System.Collections;

namespace Ralbebex.Mobile.Expressions
{
    public class LastExpression
        : Expression
    {
        public override object Evaluate(dynamic context)
        {
            return ((context as IEnumerable) == null) ? 0 : GetCount(context as IEnumerable) - 1;
        }

        public override string ToString()
        {
            return "Last";
        }
    }
}
