/*
 * Declares seven enum constants, from EqualsTo at 0 to LikesTo at 6.
 */
namespace Ralbebex.Mobile.Expressions
{
    public enum RelationalOperator
    {
        EqualsTo = 0, 
        NotEqualsTo, 
        LessThan, 
        GreaterThan, 
        LessThanEqualsTo, 
        GreaterThanEqualsTo,
        LikesTo,
    }
}
