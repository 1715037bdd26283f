/*
 * Applies one arithmetic operator, fixed at construction, to the results of evaluating two
 * sub-expressions against the same context. The operands are combined through dynamic binding, so
 * their runtime types choose the operation, and an unsupported pair fails at evaluation rather
 * than at construction.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;

namespace Ralbebex.Mobile.Expressions
{
    public class ArithmeticExpression : CompoundExpression
    {
        protected ArithmeticOperator Operation { get; }

        public ArithmeticExpression(ArithmeticOperator operation, Expression first, Expression second)
            : base(first, second)
        {
            Operation = operation;
        }

        public override object Evaluate(dynamic context)
        {
            // Both operands are evaluated before the operator is checked, so an unknown operator
            // still runs both sub-expressions before it throws.
            dynamic left = this.First.Evaluate(context);
            dynamic right = this.Second.Evaluate(context);

            dynamic result;
            switch (Operation)
            {
                case ArithmeticOperator.Add:
                    result = left + right;
                    break;

                case ArithmeticOperator.Subtract:
                    result = left - right;
                    break;

                case ArithmeticOperator.Multiply:
                    result = left * right;
                    break;

                case ArithmeticOperator.Divide:
                    // With two ints this binds to integer division, so 7 / 2 gives 3 and a zero
                    // divisor throws; with a double operand, 7.0 / 2 gives 3.5.
                    result = left / right;
                    break;

                case ArithmeticOperator.Modulus:
                    result = left % right;
                    break;

                default:
                    throw new NotImplementedException(String.Format("The specified Arithmetic operation is not implemented. Operator[{0}]", Operation));
            }

            return result;
        }

        public override String ToString()
        {
            return String.Format("{0}({1}, {2})", Operation, First, Second);
        }
    }
}
