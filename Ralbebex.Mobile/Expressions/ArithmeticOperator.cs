/*
 * Declares five enum constants numbered upward from Add at 0, making Modulus 4.
 */
namespace Ralbebex.Mobile.Expressions
{
    public enum ArithmeticOperator
    {
        Add = 0, 
        Subtract, 
        Multiply, 
        Divide, 
        Modulus,
    }
}
