/*
 * Joins the text of two evaluated sub-expressions, first then second, through String.Format, so a
 * null result adds an empty string; for example "ab" and null give "ab".
 */
using Microsoft.CSharp.RuntimeBinder;
using System;

namespace Ralbebex.Mobile.Expressions
{
    public class ConcatExpression : CompoundExpression
    {
        public ConcatExpression(Expression first, Expression second)
            : base(first, second)
        {
        }

        public override object Evaluate(dynamic context)
        {
            String s = "{0}{1}";
            return String.Format(s, this.First.Evaluate(context), this.Second.Evaluate(context));
        }

        public override String ToString()
        {
            return String.Format("Concat({0}, {1})", First, Second);
        }
    }
}
