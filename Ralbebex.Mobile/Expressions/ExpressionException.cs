/*
 * Reports a failed parse with the error kind, the full expression text and the parse position, all
 * three also written into the exception message.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
    public class ExpressionException : Exception
    {
        public ExpressionError Error { get; }

        public string Expression { get; }

        public int Index { get; }

        public ExpressionException(ExpressionError error, string expression, int index)
            : base($"The expression does not meet the specification. Error[{error}] Expression[{expression}] Index[{index}]")
        {
            Error = error;
            Expression = expression;
            Index = index;
        }
    }
}
