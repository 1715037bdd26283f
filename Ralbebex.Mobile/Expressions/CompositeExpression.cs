/*
 * Chains two expressions: the first is evaluated against the incoming context, and its result
 * becomes the context for the second, written as First.Second like a member path.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;

namespace Ralbebex.Mobile.Expressions
{
    public class CompositeExpression : CompoundExpression
    {
        public CompositeExpression(Expression first, Expression second)
            : base(first, second)
        {
        }

        public override object Evaluate(dynamic context)
        {
            return this.Second.Evaluate(this.First.Evaluate(context));
        }

        public override String ToString()
        {
            return String.Format("{0}.{1}", First, Second);
        }
    }
}
