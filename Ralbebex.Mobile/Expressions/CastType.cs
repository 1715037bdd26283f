/*
 * Declares three enum constants: Decimal is 0, Double 1, Int 2.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
    public enum CastType
    {
        Decimal = 0, 
        Double, 
        Int, 
    }
}
