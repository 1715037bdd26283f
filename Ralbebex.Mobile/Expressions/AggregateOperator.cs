/*
 * Declares seven enum constants, with Sum fixed at 0, so Count equals 6.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
    public enum AggregateOperator
    {
        Sum = 0, 
        Average, 
        Min, 
        Max, 
        Comma,
        Single,
        Count,
    }
}
