/*
 * Base for expressions with exactly two operands, which the constructor requires to be non-null
 * and which cannot change afterwards.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
    public abstract class CompoundExpression : Expression
    {
        public Expression First { get; }
        public Expression Second { get; }

        public CompoundExpression(Expression first, Expression second)
        {
            First = first ?? throw new ArgumentNullException("first");
            Second = second ?? throw new ArgumentNullException("second");
        }
    }
}
