/*
 * Declares six enum constants numbered from InvalidNumber at 0 through PairExpressionExpected at
 * 5.
 */
namespace Ralbebex.Mobile.Expressions
{
    public enum ExpressionError
    {
        InvalidNumber = 0, 
        UnexpectedToken, 
        ExpressionExpected, 
        IdentifierExpected, 
        UnclosedQuotation, 
        PairExpressionExpected,
    }
}
