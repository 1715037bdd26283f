/*
 * Returns a fixed value on each evaluation, whatever the context, and shares ready-made instances
 * for null, true and false.
 */
namespace Ralbebex.Mobile.Expressions
{
    public class LiteralExpression
        : Expression
    {
        /// <summary>
        /// These shared instances spare callers from allocating a new literal for these common
        /// constants.
        /// </summary>
        public static LiteralExpression Null { get; } = new LiteralExpression(null);
        public static LiteralExpression True { get; } = new LiteralExpression(true);
        public static LiteralExpression False { get; } = new LiteralExpression(false);

        protected object Value { get; }

        public LiteralExpression(object value)
        {
            Value = value;
        }

        public override object Evaluate(dynamic context)
        {
            return Value;
        }

        public override string ToString()
        {
            return $"Literal({Value})";
        }
    }
}
