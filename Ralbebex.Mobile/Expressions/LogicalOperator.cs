/*
 * Declares two enum constants, with And as 0 and Or as 1.
 */
namespace Ralbebex.Mobile.Expressions
{
    public enum LogicalOperator
    {
        And = 0, 
        Or,
    }
}
