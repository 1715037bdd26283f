using System;

namespace Ralbebex.Mobile.Expressions
{
    /// <summary>
    /// Represents a simple if-then-else conditional expression.
    /// </summary>
    public class ConditionalExpression : CompoundExpression
    {
        /// <summary>
        /// Gets the condition expression to evaluate.
        /// </summary>
        protected Expression Condition { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionalExpression"/> class.
        /// </summary>
        /// <param name="condition">The condition</param>
        /// <param name="first">The expression to evaluate if the condition is true.</param>
        /// <param name="second">The expression to evaluate if the condition is false.</param>
        public ConditionalExpression(Expression condition, Expression first, Expression second)
            : base(first, second)
        {
            // A null condition is rejected here so that Evaluate can call it without a check.
            Condition = condition ?? throw new ArgumentNullException(nameof(condition));
        }

        /// <summary>
        /// Evaluates the nested expressions and returns the result.
        /// </summary>
        /// <param name="context">The context object.</param>
        /// <returns>
        /// The result of the nested expressions.
        /// </returns>
        public override object Evaluate(object context)
        {
            // The condition is evaluated exactly once per call, against the same context the
            // chosen branch receives.
            object result = Condition.Evaluate(context);
            if (result is bool)
            {
                // Only the selected branch is evaluated, so side effects or failures in the other
                // branch never occur.
                return (bool)result ? First.Evaluate(context) : Second.Evaluate(context);
            }
            // Any non-bool condition result, including null, yields null and neither branch is
            // evaluated.
            return null;
        }

        /// <summary>
        /// Gets a string representation of this expression.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("Conditional({0}, {1}, {2})", Condition, First, Second);
        }
    }
}
